/*
 * Congratulates the player when a catering truck's order is done, showing the event's banners and
 * name. SetupScene must receive the event name and truck index, because both the banners and the
 * close logic use them. Pressing OK checks for a level-up, tells the order manager to send the
 * truck for a new order and clears its stored info, then closes the dialog. The overridden
 * CloseDialog parks that truck's vehicle before the base close runs.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class CateringOrderCompletionDialog : DialogScene
    {
        public Text                 mTitleText = null;
        public Text                 mHeaderText = null;
        public Text                 mDescriptionText = null;
        public Text                 mOkText = null;

        public Image                mLeftBannerImage = null;
        public Image                mRightBannerImage = null;
        
        public Button               mOkButton = null;

        private string              mEventName;
        private int                 mTruckId;
        
        public override void Awake()
        {
            base.Awake();

            mTruckId = 0;
            mEventName = string.Empty;
        }

        void Start()
        {
            mOkButton.onClick.AddListener(OnOkButtonTapped);
        }

        public void SetEventName(string inEventName, int inTruckId)
        {
            mEventName = inEventName;
            mTruckId = inTruckId; 
        }
        
        public void SetupScene(string inEventName, int inTruckId)
        { 
            SetEventName(inEventName, inTruckId); 

            // Banner images are loaded from the catering scene folder, using the file names the
            // config gives for this event.
            string graphic = "assets/images/ui_graphics/catering_scene/" + SCCateringOrderConfigManager.Instance.GetLeftBannerForEventName(mEventName);
            UIUtilities.FillImage(mLeftBannerImage, graphic);
            
            graphic = "assets/images/ui_graphics/catering_scene/" + SCCateringOrderConfigManager.Instance.GetRightBannerForEventName(mEventName);
            UIUtilities.FillImage(mRightBannerImage, graphic);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "cat_comp_dlg_hdr");
			// The event name itself is used as the localization key for the header.
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "cat_comp_dlg_desc");
			mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_COMP_DLG_DESC"));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mOkText, "cat_comp_dlg_ok");
			mOkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_COMP_DLG_OK"));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTitleText, "awesome_hdr");
        }

		/// <summary>
		/// Every close goes through this override, so the truck's vehicle is parked whichever way
		/// the dialog closes. Truck indexes 0, 1 and 2 use entity ids 10107, 10113 and 10114. Only
		/// the first vehicle found is parked, and any other index parks none.
		/// </summary>
		public override void CloseDialog()
		{

			if (mTruckId == 0)
			{
				List<SCGameObject> vanList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107u);
				if (vanList.Count > 0)
				{
					// A direct cast, so the first game object of that entity id must be an
					// SCVehicle.
					SCVehicle van1Obj = (SCVehicle)vanList[0];
					if (van1Obj != null)
					{
						van1Obj.SetParkOn();
					}
				}
			}
			else if (mTruckId == 1)
			{
				List<SCGameObject> vanList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10113u);
				if (vanList.Count > 0)
				{
					SCVehicle van2Obj = (SCVehicle)vanList[0];
					if (van2Obj != null)
					{
						van2Obj.SetParkOn();
					}
				}
			}
			else if (mTruckId == 2)
			{
				List<SCGameObject> vanList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10114u);
				if (vanList.Count > 0)
				{
					SCVehicle van3Obj = (SCVehicle)vanList[0];
					if (van3Obj != null)
					{
						van3Obj.SetParkOn();
					}
				}
			}
			base.CloseDialog ();
		}
        /// <summary>
        /// The truck is first sent to get a new order, and only then is its info removed from the
        /// order manager. The dialog closes after both steps.
        /// </summary>
        public void RemoveTruckInfo()
        {
            SCCateringOrderManager.Instance.SendTruckToGetOrderForId(mTruckId);
            SCCateringOrderManager.Instance.RemoveTruckInfoForId(mTruckId);
            CloseDialog();
        }
        
        public void OnOkButtonTapped()
        {
            // The level-up check runs before the truck's info is cleared.
            SCUserDetailsManager.Instance.CheckForLevelUp(); 
            RemoveTruckInfo();
        }
    };
};

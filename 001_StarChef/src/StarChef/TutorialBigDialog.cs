/*
 * Shows a full-screen tutorial dialog whose title, mascot, header, description and OK button all
 * depend on the current tutorial step. SetupScene resets the dialog to a hidden state with default
 * config texts, then stores the step number. When the show begins, DialogShowWillStart passes that
 * number to ShowBigTutorialDialogFor. That method reads the step details from SCTutorialManager
 * and turns each element on or off. An OK press goes back to the tutorial manager through
 * HandleTouchEndEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Neuron;

namespace StarChef
{
    /*
    * class TutorialBigDialog
    * Dialog scene for the greeting tutorial phase
    */
	public class TutorialBigDialog : DialogScene
	{
		//PUBLIC DATA MEMBERS
		
		//background sprite
		public GameObject mBg;
		
		//bottom text area title
		public Text mTitleText;
		
		//bottom text area header
		public Text mHeaderText;
		
		//bottom text area description
		public Text mDescriptionText;
		
		//ok button text
		public Text mOkButtonText;

		//ok button	
		public Button mOkButton;
		
		//tutorial mascot
		public Image mMascotImage;

		//PRIVATE DATA MEMBERS
		
		private uint mTutorialNumber;

        void Start()
        {
            // Start runs once per instance, so the OK listener is registered a single time and
            // every press goes through HandleTouchEndEvent.
            mOkButton.onClick.AddListener(delegate { HandleTouchEndEvent(); });
        }

        void OnEnable()
        {            
            
        }

		public void InitializeBigTutorialDialog()
		{
			// Resets the step to 0, which is why SetupScene must store the real number only after
			// this call.
			mTutorialNumber = 0;
			this.CanCloseDialogForOutsideTap = false;
			this.PauseRenderMapOnDialogDisplay = false;
            //hide all non bg objects
			mTitleText.gameObject.SetActive(false);
			mHeaderText.gameObject.SetActive(false);
			mDescriptionText.gameObject.SetActive(false);
			mOkButtonText.gameObject.SetActive(false);
			mMascotImage.gameObject.SetActive(false);
			mOkButton.gameObject.SetActive(false);            
			mOkButton.interactable = true;
            //load the texts
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mOkButtonText, "tut_big_ok");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "tut_big_header");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "tut_big_content");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mTitleText, "tut_big_greet_hdr");
        }

        public void SetupScene(uint inTutorialNum)
        {
            this.InitializeBigTutorialDialog();
            // Must come after InitializeBigTutorialDialog, which zeroes mTutorialNumber; in the
            // reverse order the dialog would show step 0.
            this.mTutorialNumber = inTutorialNum;
        }

        public override void DialogShowWillStart(System.Object inObject)
        {
            base.DialogShowWillStart(inObject);

            // The content is filled as the show begins, so the dialog is already set up for the
            // stored step when it appears.
            ShowBigTutorialDialogFor(this.mTutorialNumber);
        }

        public override void DialogShowComplete(System.Object inObject)
        {
            base.DialogShowComplete(inObject);
        }

		public void ShowBigTutorialDialogFor(uint inTutorialNum)
		{
			SCTutorialStep details = SCTutorialManager.Instance().GetDetailsOfTutorial(inTutorialNum);

			//make sure the black background is hidden when it needs to be
			if(mBackBGGO != null)
			{
				// The dimming backdrop follows the step's mBlackBackground flag; a dialog without
				// mBackBGGO skips this.
				if(details.mBlackBackground)
				{
					mBackBGGO.SetActive(true);
				}
				else
				{
					mBackBGGO.SetActive(false);
				}
			}

			//title text
			bool lTitleTextSet = true;
            string lLocTitleString = string.Empty;
			// Greeting IDs 1, 3 and 4 share the WELCOME key, and any ID outside 1–6 hides the
			// title; for example ID 2 selects AWESOME_BLOSSOM and shows it.
			switch(details.mGreetingImageID)
			{
			case 1:
                lLocTitleString = "WELCOME";
				break;
			case 2:
				lLocTitleString = "AWESOME_BLOSSOM";
				break;
			case 3:
				lLocTitleString = "WELCOME";
				break;
			case 4:
				lLocTitleString = "WELCOME";
				break;		
			case 5:
				lLocTitleString = "GREETINGS_CHEF";
				break;
			case 6:
				lLocTitleString = "ENT_CATERER";
				break;
			default:
				lTitleTextSet = false;
				break;
			}

            mTitleText.gameObject.SetActive(lTitleTextSet);
			mTitleText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey(lLocTitleString));
            
			//mascot stuff
			bool lMascotSet = true;
			string lMascotPath = string.Empty;
			// Only mascot IDs 1, 2 and 5 map to an image; any other ID, such as 3, leaves the
			// mascot inactive and skips loading.
			switch(details.mMascotImageID)
			{
			case 1:
				lMascotPath = "assets/images/ui_graphics/tutorials/welcome_chef.png";
				break;
			case 2:
				lMascotPath = "assets/images/ui_graphics/tutorials/gardener.png";
				break;
			case 5:
				lMascotPath = "assets/images/ui_graphics/tutorials/f_kathy.png";
				break;	
			default:
				lMascotSet = false;
				break;
			}
			bool lMascotHasAnim = false;
			if(details.mMascotAnimationName.Length > 0)
			{
				lMascotHasAnim = true;
			}

			mMascotImage.gameObject.SetActive(lMascotSet);
			if(lMascotSet)
            {
                GameObject_Ext.SetLocalizedImagePath(mMascotImage.gameObject, lMascotPath);
                UIUtilities.FillImage(mMascotImage, lMascotPath, null, "gen_texture/", true);
			}
			if(lMascotHasAnim)
			{
			}
			
			// The button and its label are toggled together from the step's mShowOkButton flag.
			mOkButton.gameObject.SetActive(details.mShowOkButton);
			mOkButtonText.gameObject.SetActive(details.mShowOkButton);
			
			//header
			if(details.mHeadingTextID.Length > 0)
			{
                // A step with an empty heading key hides the header instead of showing the default
                // text.
                mHeaderText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey(details.mHeadingTextID));
				mHeaderText.gameObject.SetActive(true);
			}
			else
			{
				mHeaderText.gameObject.SetActive(false);
			}
			
			//description
			if(details.mContentTextID.Length > 0)
			{
                // The description is filled and shown only when the step has a content key.
                mDescriptionText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey(details.mContentTextID));
				mDescriptionText.gameObject.SetActive(true);
			}
		}

		public void HandleTouchEndEvent()
		{
			// The tutorial manager decides what follows the OK press; this method does not close
			// the dialog itself.
			SCTutorialManager.Instance().OkButtonPressed();
		}
		
	}
}

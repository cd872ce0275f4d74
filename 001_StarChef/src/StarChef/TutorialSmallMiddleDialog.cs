/*
 * Shows one tutorial step in a centred dialog, with a mascot picture chosen by the step's mascot
 * ID, an optional header, content text and an optional OK button that reports to the tutorial
 * manager. SetupScene hides every part and stores the step number. Once the show transition
 * finishes, DialogShowComplete fills the parts from that step. The content goes into one of two
 * text fields, depending on whether a header is visible, so the header has to be set before the
 * content.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class TutorialSmallMiddleDialog : DialogScene
	{
		public GameObject mBg;
		public Text mHeaderText;
		public Text mHeaderDescriptionText;
		public Text mDescriptionText;
		public Button mDoneButton;
		public Image mMascotImage;

		private uint mTutorialNum;

		public TutorialSmallMiddleDialog()
		{
			// A tap outside cannot dismiss this dialog, and map rendering is not paused while it
			// is shown.
			CanCloseDialogForOutsideTap = false;
			PauseRenderMapOnDialogDisplay = false;
		}

		void Start()
		{
			// The dark backdrop stays hidden until ShowSmallMiddleTutorialDialogFor turns it on
			// for steps that ask for a black background.
			if (mBackBGGO != null)
			{
				mBackBGGO.SetActive(false);
			}

			mDoneButton.onClick.AddListener(HandleTouchEndEvent);
		}

		public void SetupScene(uint inTutorialNum)
		{
			// Initialization resets mTutorialNum to 0, so the number has to be stored after it;
			// stored before, it would be lost.
			InitializeSmallMiddleTutorialDialog();
			mTutorialNum = inTutorialNum;
		}
		
		public override void DialogShowComplete (object inObject)
		{
			base.DialogShowComplete(inObject);
			ShowSmallMiddleTutorialDialogFor(mTutorialNum);
			if(this.mDoneButton.gameObject.activeSelf)
			{
				SCAnimationManager.Instance.LoadDoneBounceAnimation(this.mDoneButton.gameObject);
			}
		}
		
		public void InitializeSmallMiddleTutorialDialog()
		{
			mTutorialNum = 0;
			mHeaderText.gameObject.SetActive(false);
			mHeaderDescriptionText.gameObject.SetActive(false);
			mDescriptionText.gameObject.SetActive(false);
			mMascotImage.gameObject.SetActive(false);
			mDoneButton.gameObject.SetActive(false);
			mDoneButton.interactable = true;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "tut_sml_mid_header", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderDescriptionText, "tut_sml_mid_content_w_hdr", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "tut_sml_mid_content", false, false, false);
		}
		
		public void ShowSmallMiddleTutorialDialogFor(uint inTutorialNum)
		{
			SCTutorialStep tutorial = SCTutorialManager.Instance().GetDetailsOfTutorial(inTutorialNum);

			mBg.SetActive(true);

			if (mBackBGGO != null)
			{
				if (tutorial.mBlackBackground)
				{
					mBackBGGO.SetActive(true);
				}
				else
				{
					mBackBGGO.SetActive(false);
				}
			}
			
			bool showImage = true;
			string mascotImagePath = string.Empty;
			
			// Mascot IDs 1 to 5 each pick a picture; any other ID, such as 0, hides the mascot and
			// leaves the path empty.
			switch (tutorial.mMascotImageID)
			{
			case 1:
				mascotImagePath = "assets/images/ui_graphics/tutorials/f_chef.png";
				break;
			case 2:
				mascotImagePath = "assets/images/ui_graphics/tutorials/m_gardener.png";
				break;
			case 3:
				mascotImagePath = "assets/images/ui_graphics/tutorials/m_salesman.png";
				break;
			case 4:
				mascotImagePath = "assets/images/ui_graphics/tutorials/m_neighbour.png";
				break;
			case 5:
				mascotImagePath = "assets/images/ui_graphics/tutorials/f_kathy_icon.png";
				break;
			default:
				showImage = false;
				break;
			}

			mMascotImage.gameObject.SetActive(showImage);
			GameObject_Ext.SetLocalizedImagePath(mMascotImage.gameObject, mascotImagePath);

			if (showImage)
			{
				UIUtilities.FillImage(mMascotImage, mascotImagePath, null, "gen_texture/", true);
			}

			mDoneButton.gameObject.SetActive(tutorial.mShowOkButton);
			
			// An empty heading ID leaves the header hidden, which in turn sends the content to
			// mDescriptionText.
			if (tutorial.mHeadingTextID.Length > 0)
			{
				GameObject_Ext.SetText(mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey(tutorial.mHeadingTextID, string.Empty));
				mHeaderText.gameObject.SetActive(true);
			}

			SetupContent();
		}
		
		void SetupContent()
		{
			// The step is looked up again by the stored mTutorialNum, not by the number passed to
			// ShowSmallMiddleTutorialDialogFor.
			SCTutorialStep tutorial = SCTutorialManager.Instance().GetDetailsOfTutorial(mTutorialNum);
			
			if (tutorial.mContentTextID.Length > 0)
			{
				Text contentText;

				// With the header shown, the content uses mHeaderDescriptionText; otherwise it
				// uses mDescriptionText.
				if (mHeaderText.gameObject.activeSelf)
				{
					contentText = mHeaderDescriptionText;
				}
				else
				{
					contentText = mDescriptionText;
				}

				string contentString = CLocalizationManager.Instance().GetLocalizedStringForKey(tutorial.mContentTextID, string.Empty);
				// For step 1511 the localized content acts as a format string and is filled with
				// the localized name of the crop entity the hint system returns. If no entity
				// exists for that ID, the string is shown unformatted.
				if (mTutorialNum == 1511)
				{
					//update the dialog substitute with the entity name (the dialog will say "Grow the <entityname>" instead of hard-coded "Green Onion"
					int growCropEntityId = SCHintSystemManager.Instance().GetGrowCropEntityId();
					SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)growCropEntityId);
					if( gameEntity != null )
					{
						contentString = CUtilities.CStringWithFormat( contentString, CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty) );
					}
				}
				GameObject_Ext.SetText(contentText, contentString);
				contentText.gameObject.SetActive(true);
			}
		}
		
		public void HandleTouchEndEvent()
		{
			SCTutorialManager.Instance().OkButtonPressed();
		}
	}
}

/*
 * Shows one tutorial step in a dialog near the top of the screen, opened by an intro animation.
 * SetupScene stores the step number, hides the top menu, sets the backdrop and shifts the dialog
 * by the step's offset. It then hides the dialog parts and starts the animation. The animation's
 * end callback reveals the dialog and fills it from the same step. The OK button reports to the
 * tutorial manager, and OnDestroy decides whether the top menu returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class TutorialSmallTopDialog : DialogScene
	{
		public Image mBg;
		public Text mDesc;
		public Image mMascotImage;
		public Button mDoneButton;
		public GameObject mTutDialogAnim;
		public GameObject mSceneObject;
		
		private uint mTutorialNumber;
		
		void Start()
		{
			mDoneButton.onClick.AddListener(HandleTouchEndEvent);
		}
		
		/// <summary>
		/// Starts with the backdrop hidden and step 0, so a dialog that was never set up looks up
		/// step 0 when it is destroyed.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			if (mBackBGGO != null)
			{
				mBackBGGO.SetActive(false);
			}
			mTutorialNumber = 0;
		}
		
		void OnEnable()
		{
			// Reapplied on every enable: outside taps cannot dismiss the dialog, and map rendering
			// is not paused.
			CanCloseDialogForOutsideTap = false;
			PauseRenderMapOnDialogDisplay = false;
		}
		
		public override void OnDestroy()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			SCTutorialStep tutStep = SCTutorialManager.Instance().GetDetailsOfTutorial(mTutorialNumber);
			if (userInterfaceScene != null)
			{
				// If this step chains to a next step, the top menu is restored only when the next
				// step uses a different dialog type and the player is in their own scene. A step
				// with no next step, or no step found, restores it.
				if((tutStep != null) && (tutStep.mNextTutStep > 0))
				{
					SCTutorialStep nextTutStep = SCTutorialManager.Instance().GetDetailsOfTutorial(tutStep.mNextTutStep);
					if((tutStep.mDialogTypeID != nextTutStep.mDialogTypeID) && 
					   (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
					   )
					{
						userInterfaceScene.ShowTopMenu(true);
					}
				}
				else
				{
					userInterfaceScene.ShowTopMenu(true);
				}
			}
			
			mTutorialNumber = 0;
			base.OnDestroy();
		}
		
		public void SetupScene(uint inTutorialNum)
		{
			// The number has to be stored first because SetDialogBgColor and the animation look
			// the step up by it.
			SetTutorialNumber(inTutorialNum);
			
			SetDialogBgColor();
			
			HideTutorialDialogForAnimation();
			
			ShowTutorialAnimation();
			
			SetModal(false);
		}
		
		public void SetDialogBgColor()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			// The top menu stays hidden while the dialog is up; OnDestroy decides whether to show
			// it again.
			userInterfaceScene.ShowTopMenu(false);
			
			SCTutorialStep tutorial = SCTutorialManager.Instance().GetDetailsOfTutorial(mTutorialNumber);
			
			if (tutorial.mBlackBackground)
			{
				mBackBGGO.SetActive(true);
			}
			else
			{
				mBackBGGO.SetActive(false);
			}
			
			CPoint offSref = tutorial.mDialogOffset;
			Vector3 currPos = mSceneObject.transform.localPosition;
			
			// The offset is subtracted from the current y, so an offset y of 40 moves an object at
			// y 100 to 60. Because it starts from the current position, a second call shifts it
			// again.
			mSceneObject.transform.localPosition = new Vector3(currPos.x, (currPos.y - offSref.y), 0);
		}
		
		public void SetTutorialNumber(uint inTutorialNum)
		{
			mTutorialNumber = inTutorialNum;
		}
		
		public void ShowTutorialAnimation()
		{
			mTutDialogAnim.SetActive(true);
			
			// TutorialAnimationEnd is registered as the end callback, and it reveals the dialog
			// parts once the animation finishes.
			AnimationElement anim = AnimationManager.Instance().LoadAnimationForElement(mTutDialogAnim,
			                                                                            "ui/tutorial_dialog_anim",
			                                                                            string.Empty,
			                                                                            "assets/images/ui_graphics/common",
			                                                                            false,
			                                                                            1,
			                                                                            new AnimationDidEndSelector(TutorialAnimationEnd));
			
			bool showImage = true;
			string mascotImagePath = string.Empty;
			
			SCTutorialStep tutorial = SCTutorialManager.Instance().GetDetailsOfTutorial(mTutorialNumber);
			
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

			// Set placeholder in case of failure
			if(!showImage)
			{
				mascotImagePath = "assets/images/ui_graphics/common/white_glow.png";
			}

			// Unknown IDs still fill the image, using the placeholder;
			// ShowSmallTopTutorilDialogFor later hides the mascot for those IDs.
			UIUtilities.FillImage(mMascotImage, mascotImagePath, null, "gen_texture/", true);
		}
		
		public void TutorialAnimationEnd(object inObject)
		{
			ShowTutorialDialogAfterAnimation(null);
		}
		
		public void HideTutorialDialogForAnimation()
		{
			mBg.gameObject.SetActive(false);
			mDesc.gameObject.SetActive(false);
			mMascotImage.gameObject.SetActive(false);
			mDoneButton.gameObject.SetActive(false);
		}
		
		public void ShowTutorialDialogAfterAnimation(object inObject)
		{
			mBg.gameObject.SetActive(true);
			mMascotImage.gameObject.SetActive(true);
			mDesc.gameObject.SetActive(true);
			// Fades the description's alpha to fully opaque over one second; the completion
			// callback does nothing.
			LeanTween.alpha(mDesc.gameObject, 1.0f, 1.0f).setOnComplete(() => { return; });
			mTutDialogAnim.SetActive(false);
			
			InitializeSmallTopTutorialDialog();
			
			ShowSmallTopTutorilDialogFor();
		}
		
		public void InitializeSmallTopTutorialDialog()
		{
			mDoneButton.interactable = true;
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDesc, "tut_sml_top_content", false, false, false);
		}
		
		public void ShowSmallTopTutorilDialogFor()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			userInterfaceScene.ShowTopMenu(false);
			
			SCTutorialStep tutorial = SCTutorialManager.Instance().GetDetailsOfTutorial(mTutorialNumber);
			
			mBg.gameObject.SetActive(true);
			
			// Both branches leave the backdrop's Button non-interactable, so the backdrop cannot
			// be tapped whether it is shown or hidden.
			if(tutorial.mBlackBackground)
			{
				mBackBGGO.SetActive(true);
				mBackBGGO.GetComponent<Button>().interactable = false;
			}
			else
			{
				mBackBGGO.SetActive(false);
				mBackBGGO.GetComponent<Button>().interactable = false;
			}
			
			bool showImage = true;
			string mascotImagePath = string.Empty;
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
			
			// Hides the mascot again for IDs outside 1 to 5, undoing its activation in
			// ShowTutorialDialogAfterAnimation.
			mMascotImage.gameObject.SetActive(showImage);
			if (showImage)
			{
				UIUtilities.FillImage(mMascotImage, mascotImagePath, null, "gen_texture/", true);
			}
			
			// The OK button stays hidden, as HideTutorialDialogForAnimation left it, unless the
			// step asks for it; when it is shown, it bounces.
			mDoneButton.gameObject.SetActive(tutorial.mShowOkButton);
			if(this.mDoneButton.gameObject.activeSelf)
			{
				SCAnimationManager.Instance.LoadDoneBounceAnimation(this.mDoneButton.gameObject);
			}

			// An empty or missing content ID leaves mDesc active with whatever text it already
			// had.
			if (tutorial != null && tutorial.mContentTextID != null && tutorial.mContentTextID.Length >0)
			{
				GameObject_Ext.SetText(mDesc, CLocalizationManager.Instance().GetLocalizedStringForKey(tutorial.mContentTextID, string.Empty));
				mDesc.gameObject.SetActive(true);
			}
		}
		
		public void HandleTouchEndEvent()
		{
			SCTutorialManager.Instance().OkButtonPressed();
		}
	}
}

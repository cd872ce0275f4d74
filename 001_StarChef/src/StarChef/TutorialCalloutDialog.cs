/*
 * Shows a small tutorial callout for one step: an intro animation plays first, and the real
 * content appears only when it ends. SetupScene stores the step number and then calls
 * InitializeCalloutTutorialDialog. That method reads the step details, hides every element, starts
 * the animation, loads the mascot image and places the scene for the device. When the animation
 * finishes, TutorialAnimationEnd leads to UpdateUIAfterAnimation. That method reveals the content
 * through UpdateUI, bounces the done button and hides the animation object. A done press goes to
 * the tutorial manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class TutorialCalloutDialog : DialogScene
    {
        //PUBLIC DATA MEMBERS

        //scene object - required for scaling purposes on iphone X - don't delete this
        public GameObject mSceneObject;
        //background - optional
        public Image mBg;
        //dialog text
        public Text mDesc;
        //mascort image
        public Image mMascotImage;
        //done button
        public Button mDoneButton;
        //Animation Gameobject - Instead of directly sending text, using this for localisation
        public GameObject mTutDialogAnim;
        //Tool tip Small
        public GameObject mToolTip;


        //PRIVATE DATA MEMBERS
        private uint mTutorialNumber;

        void Start()
        {
            // Start runs once, so each press of the done button reaches HandleTouchEndEvent
            // through a single listener.
            mDoneButton.onClick.AddListener(delegate { HandleTouchEndEvent(); });
        }

        public override void Awake()
        {
            // Awake runs before SetupScene, so the black backdrop starts hidden and the step
            // number stays 0 until it is set.
            base.Awake();
            //make sure the black background is hidden when the dialog scene is created           
            if (mBackBGGO != null)
            {
                mBackBGGO.SetActive(false);
            }
            this.mTutorialNumber = 0;
        }

        public void SetTutorialNumber(uint inTutorialNumber)
        {
            this.mTutorialNumber = inTutorialNumber;
        }

        void OnEnable()
        {
            // These flags are reapplied on every enable: an outside tap cannot dismiss the
            // callout, and the map keeps rendering behind it.
            this.CanCloseDialogForOutsideTap = false;
            this.PauseRenderMapOnDialogDisplay = false;
        }       

        public void SetupScene(uint inTutorialNum)
        {
            // The number must be stored first, because InitializeCalloutTutorialDialog reads it to
            // fetch the step details.
            SetTutorialNumber(inTutorialNum);
            SetModal(false);
            this.InitializeCalloutTutorialDialog();
        }

        public void InitializeCalloutTutorialDialog()
        {
            SCTutorialStep lTutorialDetails = SCTutorialManager.Instance().GetDetailsOfTutorial(this.mTutorialNumber);
            
            // Every element starts hidden and is revealed only after the intro animation, through
            // UpdateUI.
            this.mBg.gameObject.SetActive(false);
            this.mDesc.gameObject.SetActive(false);
            this.mMascotImage.gameObject.SetActive(false);
            this.mDoneButton.gameObject.SetActive(false);
            this.mTutDialogAnim.SetActive(false);
            this.mToolTip.SetActive(false);
            //make sure the black background is hidden when it needs to be
            if (mBackBGGO != null)
            {
                if (lTutorialDetails.mBlackBackground)
                {
                    mBackBGGO.SetActive(true);
                }
                else
                {
                    mBackBGGO.SetActive(false);
                }
            }
            this.mDoneButton.gameObject.SetActive(false);
            this.mDoneButton.interactable = true;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mDesc, "tut_sml_bottom_content");

            SCUserInterfaceScene lCurrentInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            
            this.mTutDialogAnim.SetActive(true);
            // The animation's completion callback TutorialAnimationEnd starts the reveal of the
            // real content, so nothing else becomes visible until it fires.
            AnimationElement lElement = AnimationManager.Instance().LoadAnimationForElement(this.mTutDialogAnim, "ui/tutorial_dialog2_anim", string.Empty, "assets/images/ui_graphics/common", false, 1, TutorialAnimationEnd);
            //mascot
            bool lMascotSet = true;
            string lMascotPath = string.Empty;
            // Only mascot IDs 1 to 4 map to an image; any other ID skips loading the mascot.
            switch (lTutorialDetails.mMascotImageID)
            {
                case 1:
                    lMascotPath = "assets/images/ui_graphics/tutorials/f_chef.png";
                    break;
                case 2:
                    lMascotPath = "assets/images/ui_graphics/tutorials/m_gardener.png";
                    break;
                case 3:
                    lMascotPath = "assets/images/ui_graphics/tutorials/m_salesman.png";
                    break;
                case 4:
                    lMascotPath = "assets/images/ui_graphics/tutorials/m_neighbour.png";
                    break;

                default:
                    lMascotSet = false;
                    break;
            }
            // set overall scene position
            RectTransform lCanvasRect = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();
            float lScreenWidth = lCanvasRect.rect.width;
            // On phones the scene is pinned to the canvas width at x = width/2 − 206; a 1136-wide
            // canvas gives 568 − 206 = 362. iPads keep the position set in the scene.
            if (!SCUtilities.IsDeviceIPad())
            {
                Vector3 lPosition = mSceneObject.transform.localPosition;
                lPosition.x = (lScreenWidth / 2) - 206f;
                mSceneObject.transform.localPosition = lPosition;

                if (SCUtilities.IsDeviceIPhoneX())
                {
                    // The iPhone X nudge moves the scene by −8 x and +10 y. The scene x was just
                    // reassigned, but the done button and tooltip moves are relative to their
                    // current positions, so each call applies them again.
                    lPosition = mSceneObject.transform.localPosition;
                    lPosition.x -= 8f;
                    lPosition.y += 10f;
                    mSceneObject.transform.localPosition = lPosition;
                    lPosition = mDoneButton.transform.localPosition;
                    lPosition.x -= 20f;
                    mDoneButton.transform.localPosition = lPosition;
                    lPosition = mToolTip.transform.localPosition;
                    lPosition.x += 6f;
                    mToolTip.transform.localPosition = lPosition;
                }
            }

            if (lMascotSet)
            {
                // The mascot texture is loaded now but stays hidden until UpdateUI activates it.
                UIUtilities.FillImage(this.mMascotImage, lMascotPath, null, "gen_texture/");
            }


        }

        public void UpdateUI()
        {
            SCTutorialStep lTutorialDetails = SCTutorialManager.Instance().GetDetailsOfTutorial(this.mTutorialNumber);
            
            this.mBg.gameObject.SetActive(true);
            this.mToolTip.SetActive(true);
            this.mMascotImage.gameObject.SetActive(true);
            // The done button follows the step's mShowOkButton flag; the description is replaced
            // only when the step has a content key.
            this.mDoneButton.gameObject.SetActive(lTutorialDetails.mShowOkButton ? true : false);

            if (lTutorialDetails.mContentTextID.Length > 0)
            {
                this.mDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lTutorialDetails.mContentTextID));
                this.mDesc.gameObject.SetActive(true);
            }
        }

        public void UpdateUIAfterAnimation(System.Object inObject)
        {
            UpdateUI();

            if (this.mDoneButton.gameObject.activeSelf)
            {
                // The bounce plays only if UpdateUI actually showed the done button.
                SCAnimationManager.Instance.LoadDoneBounceAnimation(this.mDoneButton.gameObject);
            }

            this.mDesc.gameObject.SetActive(true);
            // Fades the description's alpha up to 1 over one second.
            LeanTween.alpha(this.mDesc.gameObject, 1, 1).setOnComplete(delegate ()
            {
            });

            // The intro animation object is hidden once the real content has replaced it.
            this.mTutDialogAnim.SetActive(false);
        }

        public void TutorialAnimationEnd(System.Object inObject)
        {
            // Adapts the animation's completion callback to UpdateUIAfterAnimation; the callback
            // argument is not passed on.
            UpdateUIAfterAnimation(null);
        }

        public void HandleTouchEndEvent()
        {
            // The tutorial manager decides what follows; this method does not close the callout.
            SCTutorialManager.Instance().OkButtonPressed();
        }
    }
}

/*
 * Shows the tutorial goal dialog: two description lines, a station chef icon, an OK button and up
 * to three display groups. The groups hold either a character, an appliance or a stage image.
 * While it exists, the dialog hides the main UI's bottom buttons and top menu, and OnDestroy
 * restores them. SetupScene fills the texts and builds each display group that is assigned,
 * choosing the content by game config ID, then hides everything. Once the show animation
 * completes, DialogShowComplete reveals the groups, the second description, the chef icon and, if
 * the step asks for it, the OK button. After the hide completes, the star-zero goal is recorded as
 * introduced and the top menu plays its star animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Neuron;

namespace StarChef
{
    /*
    * class TutorialGoalDialog
    * Dialog scene for the dish order in tutorial
    */
	public class TutorialGoalDialog : DialogScene
    {
        //PUBLIC DATA MEMBERS
        
        //header
        public Text mHeaderText;
        //description 1
        public Text mDescOneText;
        //description 2
        public Text mDescTwoText;
        //done button
        public Button mOkButton;
        //station chef icon
        public Image mStationChefIcon;
        //all the display objects. unused ones can be left null (food, appliance and character should have at the least these nodes)
        public GameObject mDispObjectOne;
        public GameObject mDispObjectOneItem1;
        public GameObject mDispObjectOneItem2;
        public GameObject mDispObjectOneAppl;
        public GameObject mDispObjectThree;
        public GameObject mDispObjectThreeItem1;
        public GameObject mDispObjectThreeItem2;
        public GameObject mDispObjectThreeAppl;
        public GameObject mDispObjectFive;
        public GameObject mDispObjectFiveItem1;
        public GameObject mDispObjectFiveItem2;
        public GameObject mDispObjectFiveAppl;
        //helper objects
        //holder of each display item (used for sequenced showing of the display items)
        public GameObject mDispObjectHolder1;
        public GameObject mDispObjectHolder2;
        public GameObject mDispObjectHolder3;


        //PRIVATE DATA MEMBERS
        private uint mTutorialNumber;

        void Start()
        {
            // Start runs once, so each OK press reaches HandleTouchEndEvent through a single
            // listener.
            mOkButton.onClick.AddListener(delegate { HandleTouchEndEvent(); });
        }

        private void Initialize()
        {
            mTutorialNumber = 0;
        }

        public override void Awake()
        {
            base.Awake();
            //hide bottom buttons and top menu
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
            }
        }

        public override void OnDestroy()
        {
            //show hidden stuff here
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
            }
            // The base teardown runs only after the menus are visible again.
            base.OnDestroy();
        }

        public void SetTutorialNumber(uint inTutorialNumber)
        {
            mTutorialNumber = inTutorialNumber;
        }

        public void SetupScene(uint inTutorialNumber)
		{
            SetTutorialNumber(inTutorialNumber);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "tut_goal_header");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescOneText, "tut_goal_desc1");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescTwoText, "tut_goal_desc2");
            // The second description, chef icon and OK button start hidden; DialogShowComplete
            // reveals them through the ShowDisplay3 → ShowDesc2 → ShowChefIcon → ShowNextControl
            // chain.
            mDescTwoText.gameObject.SetActive(false);
            
            mOkButton.interactable = true;
            mOkButton.gameObject.SetActive(false);
            mStationChefIcon.gameObject.SetActive(false);
            
            //do what needs to be done with the display objects
            if (mDispObjectOne != null)
            {
				// Config ID 4 swaps the first two slots: display one shows appliance 1004 and
				// display three shows the gardener character. Any other config puts the gardener
				// in display one and the appliance in display three, so character 50 is set up
				// only once per call.
				if (SCGameConfigManager.Instance().GetConfigId() == 4)  //check for standalone-station
				{
                    SCGameObjectManager.Instance.FillItemForElement(mDispObjectOneAppl.GetComponent<Image>(), SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004, true);
                    mDispObjectOneItem1.SetActive(false);
                    mDispObjectOneItem2.SetActive(false);
                    mDispObjectOne.SetActive(false);
                }
                else
                {
                    mDispObjectOneItem1.SetActive(true);
                    // The same character number, 50, links the load, animation, outfit and start
                    // calls to this one instance.
                    SCUnityCharacterLoader.Instance.LoadCharacter(mDispObjectOneItem1, 50, "m_gard_harv");
                    SCUnityCharacterLoader.Instance.LoadAnimationForCharacter(50, "m_gard_harv", true);
                    SCUnityCharacterLoader.Instance.ApplyOutfitsForCharacter(50, new SCOutfitSetInfo());
                    SCUnityCharacterLoader.Instance.StartAnimation(50);
                    // Phones use a scale of 0.35 and iPads 0.9, so the character is about 2.6
                    // times larger on iPad.
                    if (!SCUtilities.IsDeviceIPad())
                        mDispObjectOneItem1.transform.localScale = new Vector3(0.35f, 0.35f, 1.0f);
                    else
                        mDispObjectOneItem1.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

                    // Moves every child of the loaded character onto the UI layer, matching the
                    // dialog.
                    UIUtilities.SetLayerNameOfAllChildrenOfObject(mDispObjectOneItem1, "UI");
                    Quaternion rot = mDispObjectOneItem1.transform.localRotation;
                    // This sets the quaternion's raw x component, not an Euler angle in degrees.
                    rot.x = 180;
                    mDispObjectOneItem1.transform.localRotation = rot;

                    Vector3 newPos = mDispObjectOneItem1.transform.localPosition;
                    newPos.z += -1;
                    mDispObjectOneItem1.transform.localPosition = newPos;

                    mDispObjectOneAppl.SetActive(false);
                    // The group root stays hidden until ShowDisplay1 turns it on after the show
                    // animation.
                    mDispObjectOne.SetActive(false);
                }
			}
			
			if(mDispObjectThree != null)
			{
                if (SCGameConfigManager.Instance().GetConfigId() == 4)   //check for standalone-station
                {
                    mDispObjectThreeItem1.SetActive(true);
                    SCUnityCharacterLoader.Instance.LoadCharacter(mDispObjectThreeItem1, 50, "m_gard_harv");
                    SCUnityCharacterLoader.Instance.LoadAnimationForCharacter(50, "m_gard_harv", true);
                    SCUnityCharacterLoader.Instance.ApplyOutfitsForCharacter(50, new SCOutfitSetInfo());
                    SCUnityCharacterLoader.Instance.StartAnimation(50);
                    if (!SCUtilities.IsDeviceIPad())
                        mDispObjectThreeItem1.transform.localScale = new Vector3(0.35f, 0.35f, 1.0f);
                    else
                        mDispObjectThreeItem1.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

                    UIUtilities.SetLayerNameOfAllChildrenOfObject(mDispObjectThreeItem1, "UI");
                    Quaternion rot = mDispObjectThreeItem1.transform.localRotation;
                    rot.x = 180;
                    mDispObjectThreeItem1.transform.localRotation = rot;

                    Vector3 newPos = mDispObjectThreeItem1.transform.localPosition;
                    newPos.z += -1;
                    mDispObjectThreeItem1.transform.localPosition = newPos;

                    mDispObjectThreeAppl.SetActive(false);
                    mDispObjectThree.SetActive(false);
                }
                else
                {
                    // The texture callback records each loaded texture name once in the inherited
                    // mLoadedTextureNames list. It skips a null list, a null texture and a name
                    // that is already listed.
                    SCGameObjectManager.Instance.FillItemForElement(mDispObjectThreeAppl.GetComponent<Image>(), SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004, true, (Texture2D texObj) => {
                        if (mLoadedTextureNames != null)
                        {
                            if (texObj != null)
                            {
                                if (!mLoadedTextureNames.Contains(texObj.name))
                                {
                                    mLoadedTextureNames.Add(texObj.name);
                                }
                            }
                        }
                    });
                    mDispObjectThreeItem1.SetActive(false);
                    mDispObjectThreeItem2.SetActive(false);
                    mDispObjectThree.SetActive(false);
                }
            }
			
			if(mDispObjectFive != null)
			{
                if (SCGameConfigManager.Instance().GetConfigId() == 4)   //check for standalone-station
                {
                    // In config 4, display five shows appliance 1001 instead of the singer and
                    // stage.
                    SCGameObjectManager.Instance.FillItemForElement(mDispObjectFiveAppl.GetComponent<Image>(), SCGameEntityTypes.eSCGameEntityTypeAppliance, 1001, true);

                    mDispObjectFiveItem1.SetActive(false);
                    mDispObjectFiveItem2.SetActive(false);
                    mDispObjectFive.SetActive(false);
                }
                else
                {
                    mDispObjectFiveItem1.SetActive(true);
                    SCUnityCharacterLoader.Instance.LoadCharacter(mDispObjectFiveItem1, 51, "f_singer_sing");
                    SCUnityCharacterLoader.Instance.LoadAnimationForCharacter(51, "f_singer_sing", true);
                    SCUnityCharacterLoader.Instance.ApplyOutfitsForCharacter(51, new SCOutfitSetInfo());
                    SCUnityCharacterLoader.Instance.StartAnimation(51);
                    if (!SCUtilities.IsDeviceIPad())
                        mDispObjectFiveItem1.transform.localScale = new Vector3(-0.25f, 0.25f, 1.0f);
                    else
                        mDispObjectFiveItem1.transform.localScale = new Vector3(-0.6f, 0.6f, 1.0f);

                    UIUtilities.SetLayerNameOfAllChildrenOfObject(mDispObjectFiveItem1, "UI");
                    Quaternion rot = mDispObjectFiveItem1.transform.localRotation;
                    rot.x = 180;
                    mDispObjectFiveItem1.transform.localRotation = rot;

                    Vector3 newPos = mDispObjectFiveItem1.transform.localPosition;
                    newPos.z += -1;
                    mDispObjectFiveItem1.transform.localPosition = newPos;

                    string streetItemPath = "assets/images/decorative/special_objects/stage.png";
                    // The second item of display five shows the stage image beside the singer.
                    UIUtilities.FillImage(mDispObjectFiveItem2.GetComponent<Image>(), streetItemPath, null, "gen_texture/");
                   
                    mDispObjectFiveAppl.SetActive(false);
                    mDispObjectFive.SetActive(false);
                }
			}

            // All three holders start hidden; the ShowDisplay methods turn each holder on, even
            // when its display group was left null.
            mDispObjectHolder1.SetActive(false);
            mDispObjectHolder2.SetActive(false);
            mDispObjectHolder3.SetActive(false);
        }

        public override void DialogShowComplete(System.Object inObject)
        {
            base.DialogShowComplete(inObject);
            //show the display item 1
            ShowDisplay1();
            ShowDisplay2();
            //show the desc 2 and the display item 3
            ShowDisplay3();
            ShowDisplay4();
            //show the display item 5
            ShowDisplay5();
        }

        public override void DialogHideComplete(CAnimation cAnimation)
        {
            base.DialogHideComplete(cAnimation);
            
            // After the dialog finishes hiding, the star-zero goal is marked as introduced, then
            // the top menu is refreshed and plays its first star animation.
            SCUserDetailsManager.Instance.SetIsStarZeroGoalIntroduced(true);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateTopMenu();
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTopMenuInitialStarAnimation();
        }

        public void HandleTouchEndEvent()
        {
            SCTutorialManager.Instance().OkButtonPressed();
        }

        public void PopAnimationWillStart(System.Object inObject)
        {
            // A null argument is ignored. Otherwise it must be a CAnimation whose receiver carries
            // a CRenderElement, and that element is made visible as the pop begins.
            if (inObject != null)
            {
                //set the animated object to be visible
                CRenderElement lObject = ((CAnimation)inObject).GetAnimationReceiver().gameObject.GetComponent<CRenderElement>();
                lObject.SetIsVisible(true);
            }
        }

        public void ShowDisplay1()
        {
            // An unassigned mDispObjectOne is skipped, as setup does for null displays.
            if (mDispObjectOne != null)
                mDispObjectOne.SetActive(true);
            mDispObjectHolder1.SetActive(true);
        }

        public void ShowDisplay2()
        {
        }

        public void ShowDisplay3()
        {
            // Display three also brings up the second description, which in turn shows the chef
            // icon and, if the step asks for it, the OK button.
            ShowDesc2(null);
            if (mDispObjectThree != null)
                mDispObjectThree.SetActive(true);
            mDispObjectHolder2.SetActive(true);
        }

        public void ShowDisplay4()
        {
        }

        public void ShowDisplay5()
        {
            if (mDispObjectFive != null)
                mDispObjectFive.SetActive(true);
            mDispObjectHolder3.SetActive(true);
        }

        public void ShowDesc2(System.Object inObject)
        {
            ShowChefIcon();
            mDescTwoText.gameObject.SetActive(true);
        }

        public void ShowChefIcon()
        {
            mStationChefIcon.gameObject.SetActive(true);

            // The OK button is considered only after the chef icon is on screen, so it is never
            // the first of these elements to appear.
            ShowNextControl();
        }

        public void ShowNextControl()
        {
            SCTutorialStep lTutorialDetails = SCTutorialManager.Instance().GetDetailsOfTutorial(this.mTutorialNumber);

            // The OK button appears only for steps that ask for it, and it bounces when it does.
            if (lTutorialDetails.mShowOkButton)
            {
                mOkButton.gameObject.SetActive(true);
                SCAnimationManager.Instance.LoadDoneBounceAnimation(mOkButton.gameObject);
            }
        }
    }
}

/*
 * Offers the player a board item, pictured from game entity 10184, with yes, no and close buttons.
 * Yes adds that entity as a terrain object and marks it as visited; no and close both count as a
 * rejection, which shows tutorial step 181 if it is not completed yet. Each button closes the
 * dialog after running its action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace StarChef
{
public class RestaurantBoardPlacementScene : DialogScene
{
    public Button mYesButton;
    public Button mNoButton;
    public Image mBoardImage;
    public Text mPrimaryText;
    public Text mSecondaryText;
    public Text mHeaderText;
    public Button mCloseButton;
    public Text mBoardNameText;
    public Text mYesText;
    public Text mNoText;

    public override void Awake()
    {
        base.Awake();
        // Tapping outside cannot dismiss the dialog, so the player has to choose through the
        // buttons.
        CanCloseDialogForOutsideTap = false;
    }

    private void Start()
    {
        // Each action runs before CloseDialog, and the close button is wired the same way as no,
        // so dismissing counts as declining.
        mYesButton.onClick.AddListener(delegate { AcceptOffer(); CloseDialog(); });
        mNoButton.onClick.AddListener(delegate { RejectOffer(); CloseDialog(); });
        mCloseButton.onClick.AddListener(delegate { RejectOffer(); CloseDialog(); });
        SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(10184);
        LoadEntityImageToElement(gameEntity, mBoardImage, true, string.Empty);
    }

    public override void SetupScene()
    {
        base.SetupScene();
        mPrimaryText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ENT_BOARD_PLCMNT_PRMRY_TXT"));
        mSecondaryText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ENT_BOARD_PLCMNT_SCNDRY_TXT"));
        mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ENT_BOARD_PLCMNT_HEADER"));
        mBoardNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ENT_NAME_BOARD_02"));
        mYesText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("YES"));
        mNoText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NO"));
    }

    public override void DialogShowWillStart(object inObject)
    {
        base.DialogShowWillStart(inObject);

    }

    public override void DialogShowComplete(object inObject)
    {
        base.DialogShowComplete(inObject);

    }


    public void AcceptOffer()
    {
        // The same entity id as the pictured board is placed, then marked as visited for
        // unlocking.
        SCUserInterfaceManager.Instance().AddNewGameObject(SCGameEntityTypes.eSCGameEntityTypeTerrain, 10184, true);
        SCGameStateManager.Instance.MarkAsVisitedForUnlockedEnity(10184);
    }

    public void RejectOffer()
    {
        // The tutorial step is shown only while it is incomplete, so a rejection after it has been
        // completed shows nothing.
        if (!SCTutorialManager.Instance().IsTutorialStepCompleted(181u))
        {
            SCTutorialManager.Instance().ShowTutorialStep(181u);
        }

    }
}
}

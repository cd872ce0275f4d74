/*
 * Handles the device back key for the game: a single component, created on demand by
 * SharedInstance, checks each frame for Escape or A. It then closes the topmost dialog, closes a
 * visible order view, or asks the player to confirm quitting. The exit prompt appears only when no
 * alert is already recorded in SCUtilities.mAlertInfo.
 */
using UnityEngine;
using Neuron;

using StarChef;

public class SCBackKeyController : MonoBehaviour {
    /// <summary>
    /// Unity's overloaded null check also treats a destroyed component as null, so SharedInstance
    /// then builds a fresh one.
    /// </summary>
    static SCBackKeyController s_globalRef = null;

  public SCBackKeyController()
    {
      
    }
  
    /// <summary>
    /// Lazily builds a GameObject parented under the interface utility parent and attaches this
    /// component with AddComponent; later calls return that same component.
    /// </summary>
    public static SCBackKeyController SharedInstance() 
    {
        if(s_globalRef == null)   
        {
            GameObject dontDestroy = InterfaceUtility.GetInterfaceUtilityParent();
            GameObject pGO = new GameObject("SCBackKeyController");

            pGO.transform.SetParent(dontDestroy.transform);

            s_globalRef = pGO.AddComponent<SCBackKeyController>();
        }
        
        return s_globalRef;
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so one press triggers at most
        // one action.
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A))
        {
            if(SCDialogManager.mDialogList.Count > 0)
            {
                // The last entry of the dialog list is handled as the topmost dialog.
                DialogScene dialog = SCDialogManager.mDialogList[SCDialogManager.mDialogList.Count-1];
                // Dialogs whose string form contains Tutorial or SCAndroidGiftDialog, or whose
                // CanCloseDialog returns false, are not closed; the press falls through to the
                // exit prompt instead.
                if(dialog != null && !dialog.ToString().Contains("Tutorial")&& !dialog.ToString().Contains("SCAndroidGiftDialog") && dialog.CanCloseDialog())
                {
                    dialog.CloseTheDialog();
                }
                else if(SCUtilities.mAlertInfo.Count == 0)
                {
                    string myStrMsgTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("EXIT_GAME", "Confirm Exit");
                    string myStrMsgContent = CLocalizationManager.Instance().GetLocalizedStringForKey("EXIT_GAME_DESCRIPTION", "Do you want to quit the game?");
                    string btnOKTxt = CLocalizationManager.Instance().GetLocalizedStringForKey("OK", "Ok");
                    string btnCancelTxt = CLocalizationManager.Instance().GetLocalizedStringForKey("CANCEL", "Cancel");

                    SCUtilities.ShowAlertDialogForStringOKCancel(myStrMsgTitle, myStrMsgContent, (int) SC_CALLBACK_TYPE.EXIT_GAME_WINDOW, btnOKTxt, btnCancelTxt);   
                }

            }
            else
            {
                // With no dialog open, the order view is looked up only when a user interface
                // scene exists; otherwise it stays null and the exit prompt branch runs.
                SCUserInterfaceScene userInteface =  SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                OrderViewScene orderViewScene = null;
                
                if(userInteface != null)
                {
                    orderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
                }

                if(orderViewScene!=null && orderViewScene.gameObject.IsVisible())
                {               
                    orderViewScene.CloseOrderView();
                }
                else if(SCUtilities.mAlertInfo.Count == 0)
                {
                    string myStrMsgTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("EXIT_GAME", "Confirm Exit");
                    string myStrMsgContent = CLocalizationManager.Instance().GetLocalizedStringForKey("EXIT_GAME_DESCRIPTION", "Do you want to quit the game?");
                    string btnOKTxt = CLocalizationManager.Instance().GetLocalizedStringForKey("OK", "Ok");
                    string btnCancelTxt = CLocalizationManager.Instance().GetLocalizedStringForKey("CANCEL", "Cancel");

                    SCUtilities.ShowAlertDialogForStringOKCancel(myStrMsgTitle, myStrMsgContent, (int) SC_CALLBACK_TYPE.EXIT_GAME_WINDOW, btnOKTxt, btnCancelTxt);   
                }
            }
        }
    }
}

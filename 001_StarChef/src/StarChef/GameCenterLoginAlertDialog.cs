/*
 * After sign-in, offers either to keep playing the current game or to load the saved one.
 * SetupScene runs the base setup, then InitializeGameCenterLoginAlertDialog, which stores the sync
 * type and the parsed level and writes the localized text. Sync type 2 replaces the Android
 * game-center message and header with Facebook ones. Play current only closes the dialog. Load
 * asks the UI scene to show the sync confirm dialog with the stored type and level, and leaves
 * this alert open.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef 
{
	/////////////////////////////////////////////////////////////	
	/// 
	/// GameCenterLoginAlertDialog
	/// 
	/////////////////////////////////////////////////////////////
	
	// public
	public class GameCenterLoginAlertDialog : DialogScene 
	{
		#region Variables

		public Text mDialogMsgText;
		public Text mHeaderText;
		public Text mUserLevelText;
		public Text mCurrentGameText;
		public Text mLoadGameText;

		int mUserGCLevel;
		int mGameSyncType;

		public Button mPlayCurrentGameButton;
		public Button mLoadGameButton;

		#endregion

		#region Unity Functions
		public override void Awake()
		{
			base.Awake();

			// Listeners are added once here and never removed, so repeated SetupScene calls do not
			// add more.
			mPlayCurrentGameButton.onClick.AddListener(OnPlayCurrentGameButtonTapped);
			mLoadGameButton.onClick.AddListener(OnLoadGameButtonTapped);
		}
		#endregion

		#region Class Functions
		public void SetupScene(int inGameSyncType, string inUserName, string inUserLevel)
		{
			base.SetupScene();
			InitializeGameCenterLoginAlertDialog(inGameSyncType, inUserName, inUserLevel);
		}
		
		public void InitializeGameCenterLoginAlertDialog(int inGameSyncType, string inUserName, string inUserLevel)
		{
			mGameSyncType = inGameSyncType;
			// System.Convert.ToInt32 turns "25" into 25, returns 0 for null, and throws
			// FormatException for non-numeric text.
			mUserGCLevel = System.Convert.ToInt32(inUserLevel);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDialogMsgText, "gc_dialog_msg");
			mDialogMsgText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GC_DIALOG_MSG_ANDROID", string.Empty));

			// Cosmetic: 
			if (mGameSyncType == 2)
			{
				mDialogMsgText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_DIALOG_MSG", string.Empty));
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "gc_dialog_header");
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GC_DIALOG_HEADER_ANDROID", string.Empty));
			
			// Cosmetic: 
			if (mGameSyncType == 2)
			{
				mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_DIALOG_HEADER", string.Empty));
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mUserLevelText, "gc_dialog_user_level");
			string lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("LEVEL_NUMBER", string.Empty);
			// The level is formatted from the original string, not from the parsed number.
			mUserLevelText.SetText(Neuron.CUtilities.CStringWithFormat(lDesc, inUserLevel));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCurrentGameText, "gc_dialog_play_current");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mLoadGameText, "gc_dialog_load_new");
		}

		public void OnPlayCurrentGameButtonTapped()
		{
			CloseDialog();
		}
		
		public void OnLoadGameButtonTapped()
		{
			SCUserInterfaceScene lUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			// Does not close this dialog; it stays open behind the confirm dialog.
			lUserInterfaceScene.ShowGameSyncConfirmDialog(mGameSyncType, mUserGCLevel);
		}
		#endregion
	};
}

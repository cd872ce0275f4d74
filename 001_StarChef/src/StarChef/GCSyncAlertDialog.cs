/*
 * Asks whether to sync the game from the game service, using a sync type and a level that
 * SetGameSyncInfo stores before SetupScene runs. SetupScene writes the localized labels and a
 * description holding the stored level and the player's current level. Yes closes the game-center
 * login alert, starts SCGameSyncManager.SyncGame with the stored type, then closes; No only
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef 
{
	/////////////////////////////////////////////////////////////	
	/// 
	/// GCSyncAlertDialog
	/// 
	/////////////////////////////////////////////////////////////
	
	// public
	public class GCSyncAlertDialog : DialogScene 
	{
		// public

	
		//
		// Members 
		//
		
		// public
		
		// private
		int mGameSyncType;
		/// <summary>
		/// Set only by SetGameSyncInfo; both stay 0 if it is never called.
		/// </summary>
		int mLevelNumber;

		public GCPlayCurrentAlertDialogTags m_Sync;


		//
		// Methods 
		//
		
		// public
		
		public override void Awake()
		{
			base.Awake();
		}
		
		/// <summary>
		/// The Yes handler reads mGameSyncType when tapped, so it uses whatever type is stored at
		/// click time.
		/// </summary>
		public void SetGameSyncInfo(int inGameSyncType, int inLevelNumber)
		{
			mGameSyncType = inGameSyncType;
			mLevelNumber = inLevelNumber;
		}
		
		public override void SetupScene()
		{
			base.SetupScene();
			
			// Cosmetic: Get labels from text file.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Sync.m_YesText, "gc_sync_alt_ctl");
			m_Sync.m_YesText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("YES", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Sync.m_NoText, "gc_sync_alt_ctl");
			m_Sync.m_NoText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NO", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Sync.m_Header, "gc_sync_alt_head");
			m_Sync.m_Header.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GC_SYNC_ALT_HEAD", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Sync.m_Desc, "gc_sync_alt_desc");
			int lUserLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("GC_SYNC_ALT_DESC", string.Empty);
			// The argument order is the reverse of the play-current alert: the stored level comes
			// first, then the player's level.
			m_Sync.m_Desc.SetText(Neuron.CUtilities.CStringWithFormat(lDesc, mLevelNumber, lUserLevel));

			// Event Handler
			if (m_Sync.m_YesControl != null && m_Sync.m_YesControl.GetComponent<Button>() != null)
			{
				var lBtn = m_Sync.m_YesControl.GetComponent<Button>();
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					
					SCUserInterfaceScene lUI = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					lUI.CloseGameCenterLoginAlert();
					
					// Sync starts before the dialog closes.
					SCGameSyncManager.Instance.SyncGame(mGameSyncType);
					CloseDialog();
				});
			}

			if (m_Sync.m_NoControl != null && m_Sync.m_NoControl.GetComponent<Button>() != null)
			{
				var lBtn = m_Sync.m_NoControl.GetComponent<Button>();
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					CloseDialog();
				});
			}
		}
	};
}

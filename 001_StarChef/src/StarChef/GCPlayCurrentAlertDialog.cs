/*
 * Shows a yes/no alert that compares the player's current level with a level from the game
 * service. Callers store that level through SetGCLevelNumber before SetupScene runs. SetupScene
 * styles each label through SCTextConfigManager, writes the localized text, and formats the
 * description with both levels. Each button drops its earlier listeners before adding a new one,
 * so running SetupScene again does not stack handlers. Yes closes the game-center login alert on
 * the UI scene and then this dialog; No only closes this dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef 
{
	/////////////////////////////////////////////////////////////	
	/// 
	/// GCPlayCurrentAlertDialog
	/// 
	/////////////////////////////////////////////////////////////
	
	// public
	public class GCPlayCurrentAlertDialog : DialogScene 
	{
		// public
		
		//
		// Members 
		//
		
		// public
		
		// private
		int mGCLevelNumber;

		/// <summary>
		/// Holds the labels and controls. SetupScene dereferences the text members without checks,
		/// so they must be assigned; only the two controls are null-checked.
		/// </summary>
		public GCPlayCurrentAlertDialogTags m_GCPlay;
		
		//
		// Methods 
		//
		
		// public
		
		// private 
		private void Initialize()
		{
			// Resets the game-service level to 0; SetupScene keeps a level passed to
			// SetGCLevelNumber across this call.
			mGCLevelNumber = 0;
		}
		
		// public
		public void SetGCLevelNumber(int inGCLevelNumber)
		{
			// Must run before SetupScene for the description to show this level. Otherwise the
			// description shows whatever value is already stored, which starts at 0.
			mGCLevelNumber = inGCLevelNumber;
		}
		
		public override void SetupScene()
		{
			base.SetupScene();

			// Cosmetic: Get labels from text file.
			int lGCLevelNumber = mGCLevelNumber;
			// Initialize resets the level to 0, so the value is copied out first and restored on
			// the next line; swapping these steps would show level 0.
			Initialize();
			mGCLevelNumber = lGCLevelNumber;

			// Styling is applied first and the localized string is written after it; the same
			// order is used for every label below.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GCPlay.m_YesText, "gc_sync_alt_ctl");
			m_GCPlay.m_YesText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("YES", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GCPlay.m_NoText, "gc_sync_alt_ctl");
			m_GCPlay.m_NoText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NO", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GCPlay.m_Header, "gc_play_curr_alt_head");
			m_GCPlay.m_Header.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GC_PLAY_CURR_ALT_HEAD", string.Empty));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GCPlay.m_Desc2, "gc_play_curr_alt_desc");
			int lUserLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			string lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("GC_PLAY_CURR_ALT_DESC", string.Empty);
			// The player's level fills the first format slot and the game-service level the
			// second. With levels 12 and 30, the format gets 12 then 30, so the localized string
			// must expect them in that order.
			m_GCPlay.m_Desc2.SetText(Neuron.CUtilities.CStringWithFormat(lDesc, lUserLevel, mGCLevelNumber));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GCPlay.m_Desc, "gc_play_curr_alt_desc");
			lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("LEVEL_NUMBER", string.Empty);
			m_GCPlay.m_Desc.SetText(Neuron.CUtilities.CStringWithFormat(lDesc, lUserLevel.ToString()));

			// Event Handler
			if (m_GCPlay.m_YesControl != null && m_GCPlay.m_YesControl.GetComponent<Button>() != null)
			{
				var lBtn = m_GCPlay.m_YesControl.GetComponent<Button>();
				// Clears listeners added at runtime by an earlier SetupScene, so one tap runs the
				// handler only once.
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");

					SCUserInterfaceScene lUI = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					// Closes the login alert before closing this dialog.
					lUI.CloseGameCenterLoginAlert();
					
					CloseDialog();
				});
			}
			
			if (m_GCPlay.m_NoControl != null && m_GCPlay.m_NoControl.GetComponent<Button>() != null)
			{
				var lBtn = m_GCPlay.m_NoControl.GetComponent<Button>();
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

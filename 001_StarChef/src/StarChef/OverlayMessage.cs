/*
 * Shows a localized message that a tap outside cannot dismiss. InitWithOverlayMessage sets up the
 * scene, text and background. When shouldAutoHide is set, a LeanTween delayed call closes the
 * dialog after autoHideDeley seconds, 3 by default, and OnDestroy cancels that call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class OverlayMessage : DialogScene
    {
		public OverlayMessageTags m_Overlay;
		public override void Awake()
		{
			base.Awake ();
			CanCloseDialogForOutsideTap = false;
		}

		public override void OnDestroy()
		{
			LeanTween.cancel(gameObject);
		}

		//scene initialization
		public void InitWithOverlayMessage(string inMessage, bool shouldAutoHide = false, float autoHideDeley = 3.0f)
		{
			SetupScene ();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Overlay.m_Message ,"overlay_msg");
			m_Overlay.m_Message.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(inMessage));
			if(shouldAutoHide)
			{
				LeanTween.delayedCall(gameObject, autoHideDeley, () => {
					CloseDialog();
				});
			}
			//reset the BG color once it's setup
			SetBGColor(SCDefaults.SC_TRANS_BLACK_COLOR);
        }
    }
}

using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef{
	public class AppleMusicIntroDialog : DialogScene {

		public Text m_HeaderText;
		public Text m_DescText1;
		public Text m_DescText2;
		public Text m_OkText;

		public override void SetupScene()
		{
			base.SetupScene();
		
			m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("APL_MSC_HD"));
			m_DescText1.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("APL_MSC_DESC1"));
			m_DescText2.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("APL_MSC_DESC2"));
			m_OkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));			

			#if UNITY_IPHONE
			if(!SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicIntroTutorialActive())
			{
				SCTutorialManager.Instance().GetTutorialHandler().StartAppleMusicIntroTutorial();
			}						
			#endif
		}

		public void OnCloseButtonClick()
		{
			CloseDialog();
		}

		public void OnOkButtonClick()
		{
			#if UNITY_IPHONE
			SCTutorialManager.Instance().GetTutorialHandler().AppleMusicIntroDialogOkButtonTappedCallback();			
			#endif

		    CloseDialog();
		}
	}
}

/*
 * Shows a localized description set through SetDescriptionKey; SetupScene and CloseDialog only
 * defer to the base class, and OnDestroy cancels any tween on the building image.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class RevChefChallengeRewardPopUpScene : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15172;
		public Text mDescText;
		public Image mBuildingImage;

		private string stringValue = string.Empty;

		public override void OnDestroy()
		{
			base.OnDestroy();
			LeanTween.cancel(mBuildingImage.gameObject);
		}

		public void SetDescriptionKey(string key)
		{
			mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(key, string.Empty));
		}

		public override void SetupScene()
		{
			base.SetupScene();
		}

		public override void CloseDialog()
		{
			base.CloseDialog();
		}
	}
}

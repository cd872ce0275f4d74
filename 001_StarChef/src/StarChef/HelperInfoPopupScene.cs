/*
 * Dialog that shows one description text: SetupScene fills it from the text config key
 * "helper_desc", and SetDescription can then replace it with text supplied by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    [AddComponentMenu("Scripts/UI/HelperInfoPopupScene")]
    public class HelperInfoPopupScene : DialogScene
    {
        public Text mDescriptionText;

        public override void SetupScene()
        {
            base.SetupScene();

            // This runs after base setup, so anything set through SetDescription before SetupScene
            // is overwritten by the configured text.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "helper_desc");
        }

        public void SetDescription(string inHelperInfo)
        {
            DynamicTextImage.AddDynamicTextImageToText(mDescriptionText);
            mDescriptionText.SetText(inHelperInfo);
        }

        public override void CloseDialog()
        {
            base.CloseDialog();
        }
    }
}

/*
 * Popup that shows a notification text and an icon. SetupScene fills the text from the config key
 * "helper_desc". SetNotificationInfo then replaces that text with the caller's string and loads an
 * icon chosen by notification type. Calling SetNotificationInfo before SetupScene would let the
 * configured text overwrite the caller's.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    [AddComponentMenu("Scripts/UI/RemoteNotificationPopupScene")]
    public class RemoteNotificationPopupScene : DialogScene
    {
        public Text mDescriptionText;
        public Image mNotificationIcon;
        public override void SetupScene()
        {
            base.SetupScene();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "helper_desc");

        }

        public override void CloseDialog()
        {
            base.CloseDialog();
        }

        public void SetNotificationInfo(string inHelperInfo, int inNotificationType)
        {
            DynamicTextImage.AddDynamicTextImageToText(mDescriptionText);
            mDescriptionText.SetText(inHelperInfo);
            string filepath = string.Empty;
            // Type 1 picks the gift icon and type 2 the store icon. Any other value leaves
            // filepath empty, so no icon is loaded and the image keeps its current sprite.
            switch (inNotificationType)
            {
                case 1:
                    filepath = "assets/images/ui_graphics/common/chef_gift_p.png";
                    break;
                case 2:
                    filepath = "assets/images/ui_graphics/common/chef_store_icon.png";
                    break;
            }
            if (filepath.Length > 0)
            {
                UIUtilities.FillImage(this.mNotificationIcon, filepath, delegate(Texture2D texObj)
                {
                    // Adds each loaded texture's name to mLoadedTextureNames only once. It skips
                    // the add when the list or the texture is null, or when the name is already
                    // there.
                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                }, "RemoteNotificationPopupScene/");
            }
        }
    }
}

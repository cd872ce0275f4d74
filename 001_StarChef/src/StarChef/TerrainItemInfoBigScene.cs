/*
 * Info dialog that shows a terrain item's name and description and leaves map rendering running
 * while it is displayed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{

    public class TerrainItemInfoBigScene : DialogScene
    {
        public Text  mHeader;
        public Text  mDescription;

        private void Start()
        {
            PauseRenderMapOnDialogDisplay = false;
        }

        // Sets up the details of the scene
        public override void SetupScene()
        {
            // Base setup runs before the text styles are applied.
            base.SetupScene();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "terrain_info_header");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "terrain_info_desc");
        }

        // Sets name and description text
        public void SetNameAndDescription(string inName, string inDesc)
        {
            // The name is treated as a localization key and translated, but the description is
            // shown exactly as passed.
            GameObject_Ext.SetText(mHeader, CLocalizationManager.Instance().GetLocalizedStringForKey(inName));
            GameObject_Ext.SetText(mDescription, inDesc);
        }
    }

}

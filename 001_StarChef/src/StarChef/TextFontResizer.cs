/*
 * Handles Text whose selected language identifier contains zh, ja or th. When the config allows
 * it, the best-fit minimum font size is lowered to about four fifths of the font size. In every
 * other case the component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class TextFontResizer : MonoBehaviour
    {
        void Awake()
        {

            Text text = this.gameObject.GetComponent<Text>();
            bool bTextAvail = false;

            if (text != null)
            {
                string currLanguage = CLocalizationManager.Instance().GetSelectedLanguage();

                if (currLanguage.IndexOf("zh") != -1 || currLanguage.IndexOf("ja") != -1 || currLanguage.IndexOf("th") != -1)
                {
                    if (SCGameVariablesConfigManager.Instance().ShouldAllowToOverrideMinFontSize())
                    {
                        int orgVal    = text.fontSize;
                        // This uses integer division: a size of 30 gives 30 - 6 = 24, and a size
                        // of 12 gives 12 - 2 = 10.
                        int nVal      = orgVal - orgVal / 5;
                        text.resizeTextMinSize = nVal;
                        bTextAvail = true;
                    }
                }
            }

            if(!bTextAvail)
            { 
            	Destroy(this);
        	}
        }   
    }
}

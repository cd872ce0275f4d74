/*
 * Extension methods for UI Text assign fonts with an optional generated shadow, measure how large
 * a string would lay out in a field, and choose materials and colours for plain and button text. A
 * missing material leads to the material being cleared.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public static class Text_Ext
	{

		public static void SetFontWithSize(this Text inText, string inFontName, uint inSize, bool requiresOutline = true)
		{
			inText.font = SCFontManager.getFontByName(inFontName);

			if (requiresOutline) 
			{
				// An existing Shadow, or an Outline since it derives from Shadow, is kept as it
				// is, so the colour below is computed only when the shadow is first created.
				Shadow outline = inText.gameObject.GetComponent<Shadow>();

				if (outline == null) 
				{
					outline = inText.gameObject.AddComponent<Shadow>();
					outline.effectColor = Color.clear;
					Color textColor = inText.color;
					// The shadow grey is a weighted sum of the text colour plus 0.5, and it keeps
					// the text's alpha. For white text the sum is about 1.004, giving about 1.504
					// per channel.
					float fLuminescence = textColor.r * 0.3019608f + textColor.g * 0.5921569f + textColor.b * 0.10980392f;
					float fFinalColor = fLuminescence + 0.5f;

					float fAlpha = textColor.a;

					outline.effectColor = new Color(fFinalColor, fFinalColor, fFinalColor, fAlpha);
					outline.effectDistance = new Vector2 (0.01f, -1f);
				}
			}
		}
        // returns the world size of the string 
        public static Vector2 GetTextContentSize(this Text inTextField, string inText)
        {
            TextGenerator textGen = new TextGenerator();
            // Measuring uses the field's font settings and current rect, so the rect width
            // constrains wrapping and affects the preferred height.
            TextGenerationSettings genSetting = inTextField.GetGenerationSettings(inTextField.rectTransform.rect.size);

            float fTxtWidth = textGen.GetPreferredWidth(inText, genSetting);
            float fTxtHeight = textGen.GetPreferredHeight(inText, genSetting);


            return new Vector2(fTxtWidth, fTxtHeight);
        }
        public static void SetTextMaterial(this Text inTextObj, string inMaterialPath)
        {
            Material mat = Resources.Load<Material>(inMaterialPath);
            if (mat != null)
            {
                inTextObj.material = mat;
            }
            else
            {
                inTextObj.material = null;
            }
        }
        public static void SetButtonTextEnable(this Text inTextObj, bool inEnable)
        {
            if (inEnable)
            {
                Material mat = Resources.Load<Material>("Materials/Button_FontMat");
                // If the button material is missing, the material is cleared and the colour is
                // left as it was.
                if (mat != null)
                {
                    inTextObj.color = Color.white;
                    inTextObj.material = mat;
                }
                else
                {
                    inTextObj.material = null;
                }
            }
            else
            {
                inTextObj.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
                inTextObj.material = null;
            }
        }
	}
}

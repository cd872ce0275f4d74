/*
 * Extension methods for UI Images switch a grey material on and off, build a sprite from a raw
 * texture, load a graphic by path through UIUtilities.FillImage, and drive a progress display. The
 * three progress methods share one ProgressElement on the image's object, added on first use. The
 * animated-fill flag and fill rate set by one call therefore stay in place for later SetValue
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;


namespace StarChef
{
	public static class Image_Ext
	{
		public static void SetGrayScale(this Image inImage, bool isGrey = true)
		{
			if (inImage != null)
			{
                if (isGrey)
                {
                    // If the grey material cannot be loaded, the current material is kept. Turning
                    // grey off sets the material to null, which falls back to the default UI
                    // material.
                    Material greyMat = Resources.Load<Material>("Materials/FlatGrey");
                    if (greyMat != null)
                        inImage.material = greyMat;
				}
				else
				{
					inImage.material = null;
				}
			}
        }

        // set the image using a sprite 
        public static void UseTexture(this Image inImage, Texture2D inTexObj)
        {
			Rect r = new Rect(0, 0, inTexObj.width, inTexObj.height);
			// The sprite covers the whole texture with a centred pivot at 100 pixels per unit, so
			// a 256 by 128 texture becomes a sprite 2.56 by 1.28 units in size.
			inImage.sprite = Sprite.Create(inTexObj, r, new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect);
		}

        // easier function to set a graphic on an image
		public static void SetGraphics(this Image inImage, string inImagePath)
		{
            // A null image, or a null or empty path, does nothing.
            if (inImage != null && !string.IsNullOrEmpty(inImagePath))
			{
				UIUtilities.FillImage(inImage, inImagePath, null, "gen_texture/", true);
			}
		}

        // set the animated fill property on an image
        public static void SetAnimatedFill(this Image inImage, bool inVal)
        {
            if(inImage != null)
            {
                ProgressElement pe = inImage.gameObject.GetComponent<ProgressElement>();
                if(pe == null)
                {
                    pe = inImage.gameObject.AddComponent<ProgressElement>();
                }
                pe.SetAnimatedFill(inVal);
            }
        }
        
        // using the animated progress element here to animate progress
        public static void SetValue(this Image inImage, float inProgressVal)
        {
            if (inImage != null)
            {
                ProgressElement pe = inImage.gameObject.GetComponent<ProgressElement>();
                if (pe == null)
                {
                    pe = inImage.gameObject.AddComponent<ProgressElement>();
                }
                pe.SetValue(inProgressVal);
            }
        }

        // set the fill rate used when animated fill is set
        public static void SetAnimatedFillRate(this Image inImage, float infillRate)
        {
            if (inImage != null)
            {
                ProgressElement pe = inImage.gameObject.GetComponent<ProgressElement>();
                if (pe == null)
                {
                    pe = inImage.gameObject.AddComponent<ProgressElement>();
                }
                pe.SetAnimatedFillRate(infillRate);
            }
        }
	}
}

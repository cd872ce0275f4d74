/*
 * On retina displays, replaces this object's Image sprite, and the Button's pressed and disabled
 * sprites, with sprites loaded by path from the shared sprite sheet controller. The swap is tried
 * in Awake and again in Start, and it also runs in the editor. A flag stops repeats once the swap
 * has finished. On non-retina displays nothing is loaded and the flag is set at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	[ExecuteInEditMode]
	public class SelectRetinaImage: MonoBehaviour
	{
	    public string m_ImagePath = string.Empty;
	    public string m_PressedImagePath = string.Empty;
	    public string m_DisabledImagePath = string.Empty;
	    /// <summary>
	    /// On a retina display this stays false while m_ImagePath is empty, so Start retries and
	    /// any outside call repeats the check.
	    /// </summary>
	    private bool mIsRetinaImageLoaded = false;
	    #region UNITY_CALLBACKS    
	    private void Awake()
	    {
	        if (!this.mIsRetinaImageLoaded)
	        {
	            this.CheckForRetinaImage();
	        }
	    }
	    
	    private void Start()
	    {
	        if (!this.mIsRetinaImageLoaded)
	        {
	            this.CheckForRetinaImage();
	        }
	    }
	    #endregion

	    public void CheckForRetinaImage()
	    {
	        if (SCUtilities.IsRetina())
	        {
	            // The main image path gates the whole swap, including the button sprites.
	            if (this.m_ImagePath != string.Empty)
	            {
	                Image image = this.gameObject.GetComponent<Image>();
	                if (image != null)
	                {
	                    Sprite sprite = SCSpriteSheetController.SharedInstance().GetSprite(this.m_ImagePath, true, false);
	                    if (sprite != null)
	                    {
	                        image.sprite = sprite;
	                    }
	                }

	                Button button = this.gameObject.GetComponent<Button>();
	                if (button != null)
	                {
	                    // Button sprites are only replaced when the button already uses a pressed
	                    // or a disabled sprite.
	                    if (button.spriteState.pressedSprite != null || button.spriteState.disabledSprite != null)
	                    {
	                        Sprite pressedSprite = null;
	                        if (m_PressedImagePath != string.Empty)
	                        {
	                            pressedSprite = SCSpriteSheetController.SharedInstance().GetSprite(this.m_PressedImagePath, true, false);
	                        }

	                        Sprite disabledSprite = null;
	                        if (m_DisabledImagePath != string.Empty)
	                        {
	                            disabledSprite = SCSpriteSheetController.SharedInstance().GetSprite(this.m_DisabledImagePath, true, false);
	                        }

	                        if (pressedSprite != null || disabledSprite != null)
	                        {
	                            // A new SpriteState starts with every sprite null, so the assigned
	                            // state carries only the sprites loaded here. If the pressed load
	                            // fails, the pressed sprite is left unset.
	                            SpriteState state = new SpriteState();

	                            if (pressedSprite != null)
	                            {
									state.pressedSprite = pressedSprite;
	                            }

	                            if (disabledSprite != null)
	                            {
									state.disabledSprite = disabledSprite;
	                            }
	                            else
	                            {
									state.disabledSprite = null;
	                            }

	                            button.spriteState = state;
	                        }
	                    }
	                }

	                this.mIsRetinaImageLoaded = true;
	            }
	        }
	        else
	        {
	            this.mIsRetinaImageLoaded = true;
	        }
	    }
	}
}

/*
 * Applies sprites from an ordered list of sprite-sheet paths to a Unity UI Button, and wraps the
 * button's interactable flag. Each path is fetched from the shared SCSpriteSheetController and
 * read by position: the first is the normal image, the second the pressed image and the third the
 * disabled image.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace StarChef
{
    public static class Button_Ext
    {

        public static void SetIsActive(this Button inButton, bool inIsActive)
        {
            inButton.interactable = inIsActive;
        }

        // set graphics for the button, requires an image component. 
        public static void SetGraphics(this Button inButton, List<string> inImagePaths)
        {
            // An empty list leaves the button completely untouched.
            if (inImagePaths.Count > 0)
            {
                Image imgComp = inButton.gameObject.GetComponent<Image>();
                if (imgComp == null)
                {
                    imgComp = inButton.gameObject.AddComponent<Image>();
                }

                SpriteState activeSpriteState;
                activeSpriteState = new SpriteState();

                // The normal sprite also serves as the highlighted sprite and, at the end, as the
                // Image's own sprite.
                Sprite img = SCSpriteSheetController.SharedInstance().GetSprite(inImagePaths[0], true, false);
                // create the sprite state and set the normal image
                activeSpriteState.highlightedSprite = img;

                Sprite imgPressed = null;
                if (inImagePaths.Count > 1)
                {
                    imgPressed = SCSpriteSheetController.SharedInstance().GetSprite(inImagePaths[1], true, false);
                    // we have more than a normal image, so set the transition to sprite swap.
                    inButton.transition = Button.Transition.SpriteSwap;


                }
                Sprite imgDisabled = null;

                if (inImagePaths.Count > 2)
                {
                    imgDisabled = SCSpriteSheetController.SharedInstance().GetSprite(inImagePaths[2], true, false);

                }

                // Pressed and disabled sprites are set only when a second path exists. With two
                // paths the disabled state reuses the normal sprite, and with one path the
                // transition mode is left as it was.
                if (imgPressed != null)
                {
                    activeSpriteState.pressedSprite = imgPressed;

                    if (imgDisabled != null)
                    {
                        activeSpriteState.disabledSprite = imgDisabled;
                    }
                    else
                    {
                        activeSpriteState.disabledSprite = img;
                    }
                }

                inButton.spriteState = activeSpriteState;
                imgComp.sprite = img;
            }
        }
    }

}

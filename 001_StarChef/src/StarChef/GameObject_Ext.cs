/*
 * Extension methods give GameObjects, Text and Objects a compact UI toolkit: parenting and
 * teardown, text updates that refresh a DynamicTextImage, alpha and colour changes, visibility,
 * animation checks and grey materials. The graphics methods share state through a
 * MultipleGraphicsHandler on the object. SetGraphics stores and loads the path list into it and
 * shows index 0, SetCurrentGraphicsIndex later switches among those paths, and GetGraphics and
 * GetCurrentGraphicsIndex read them back. Most methods do nothing when given a null object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace StarChef
{
	public static class GameObject_Ext
	{
		public static void AddChild(this GameObject inObj, GameObject inChildObj)
		{
			if (inObj != null && inChildObj != null)
			{
				Transform childTransform = inChildObj.transform;
				// SetParent keeps the child's world position by default, so the local position,
				// scale and rotation are reset afterwards to put the child exactly on the parent's
				// origin at unit scale.
				childTransform.SetParent(inObj.transform);
				childTransform.localPosition = Vector3.zero;
				childTransform.localScale = Vector3.one;
				childTransform.localRotation = Quaternion.identity;
			}
		}
		public static void RemoveAllChilds(this GameObject inObj)
		{
			if (inObj != null)
			{
				// Destroy only takes effect at the end of the frame, so each child is detached
				// first. That lowers childCount and lets the loop keep reading index 0 until none
				// remain.
				while (inObj.transform.childCount > 0)
				{
					GameObject poChild = inObj.transform.GetChild(0).gameObject;
					if (poChild != inObj)
                    {
                        poChild.transform.SetParent(null);
                        GameObject.Destroy(poChild);
                    }
				}
			}
		}
        public static GameObject ChildWithName(this GameObject inObj, string inName)
        {
            // Only direct children are searched, and the first one whose name matches is returned;
            // null means no match.
            for (int i = 0; i < inObj.transform.childCount; ++i)
            {
                GameObject ltChild = inObj.transform.GetChild(i).gameObject;
                if (ltChild.name == inName)
                {
                    return ltChild;
                }
            }
            return null;
        }
        // remove yourself from your parent and delete yourself too
        public static void RemoveFromParent(this GameObject inObj)
        {
            if (inObj != null)
            {
                // Detaching before the deferred Destroy means the former parent stops counting or
                // finding this object in the same frame.
                inObj.transform.SetParent(null);
                GameObject.Destroy(inObj);
            }
        }

        // override text so we can update the dynamic text image if it exists.
        public static void SetText(this Text inTextObj, string inText)
        {
            // A null string leaves the current text in place, but the DynamicTextImage is still
            // told to refresh.
            if (inText != null)
            {
                inTextObj.text = inText;
            }

            // The search includes inactive objects and starts at the text's own object.
            DynamicTextImage dynamicText = inTextObj.transform.GetComponentInChildren<DynamicTextImage>(true);
            if (dynamicText != null)
            {
                dynamicText.NeedsToUpdate();
            }
        }

        public static void SetAlpha(this GameObject inObj, float inAlpha)
        {
            if (inObj != null)
            {
                // Both searches include inactive children and the object itself, so hidden parts
                // fade too.
                Text[] ltTextChildren = inObj.GetComponentsInChildren<Text>(true);
                Image[] ltImageChildren = inObj.GetComponentsInChildren<Image>(true);
                if (ltImageChildren != null)
                {
					for (int i = 0; i < ltImageChildren.Length; i++) 
					{
                        UIUtilities.SetAlpha(ltImageChildren[i], inAlpha);
                    }
                }
                if (ltTextChildren != null)
                {
                    for (int i = 0; i < ltTextChildren.Length; i++)
                    {
                        UIUtilities.SetAlpha(ltTextChildren[i], inAlpha);
                    }
                }
            }
        }

        // set graphic based on graphic index, if we're using localized images we need to 
        // tell LI to set the image based on language. 
        public static void SetCurrentGraphicsIndex(this GameObject inObj, int inIndex)
        {
            if (inObj != null)
            {
                MultipleGraphicsHandler mush = inObj.GetComponent<MultipleGraphicsHandler>();
                if (mush != null)
                {
                    // A LocalizedImage takes precedence and receives the path for the index, so it
                    // can pick the language-specific image; otherwise the handler switches
                    // directly. Without a MultipleGraphicsHandler nothing happens.
                    LocalizedImage li = inObj.GetComponent<LocalizedImage>();
                    if (li != null)
                    {
                        // use local image setting
                        li.SetGraphics(mush.GetImagePathForIndex(inIndex));
                    }
                    else
                    {
                        mush.SetGraphicAtIndex(inIndex);
                    }
                }
            }
        }

        public static int GetCurrentGraphicsIndex(this GameObject inObj)
        {
            // Objects without a MultipleGraphicsHandler report 0, the same as the first graphic.
            int liIndex = 0;
            if(inObj != null)
            {
                MultipleGraphicsHandler mush = inObj.GetComponent<MultipleGraphicsHandler>();
                if (mush != null)
                {
                    liIndex = mush.m_ImageIndex;
                }
            }
            return liIndex;
        }

        // set a list of graphics on a GO if we have an image component.
        public static void SetGraphics(this GameObject inObj, List<string> inImagePaths)
        {
            if(inObj != null)
            {
                Image img = inObj.GetComponent<Image>();
                // Objects without an Image are left unchanged, and no handler is added to them.
                if(img != null)
                {
                    MultipleGraphicsHandler mush = inObj.GetComponent<MultipleGraphicsHandler>();
                    if (mush == null)
                    {
                        mush = inObj.AddComponent<MultipleGraphicsHandler>();
                    }
                    if (mush != null)
                    {
                        // The paths are stored, their graphics loaded and the first one shown, so
                        // index 0 is the current graphic after this call.
                        mush.SetImagePaths(inImagePaths);
                        mush.LoadGraphics(inImagePaths);
                        mush.SetGraphicAtIndex(0);

                        // when we are setting the graphics for the button we need to check 
                        // if the retina version is set.
                        SelectRetinaImage sri = inObj.GetComponent<SelectRetinaImage>();
                        // SelectRetinaImage keeps its own copies of the paths, which are refreshed
                        // here before it re-checks for a retina image. With fewer than three
                        // paths, the remaining stored paths keep their old values.
                        if (sri != null)
                        {
                            // Paths are read by position: 0 is the normal image, 1 the pressed
                            // image and 2 the disabled image.
                            if (inImagePaths.Count > 0)
                            {
                                sri.m_ImagePath = inImagePaths[0];
                            }
                            if (inImagePaths.Count > 1)
                            {
                                sri.m_PressedImagePath = inImagePaths[1];
                            }
                            if (inImagePaths.Count > 2)
                            {
                                sri.m_DisabledImagePath = inImagePaths[2];
                            }
                            sri.CheckForRetinaImage();
                        }
                    }
                }
            }
        }
        
        // get the list of graphics on a GO
        public static List<string> GetGraphics(this GameObject inObj)
        {
            // A fresh list is returned, empty when there is no object or handler, so callers can
            // change it without touching the handler's own list.
            List<string> ltImagePaths = new List<string>();
            if(inObj != null)
            {
                MultipleGraphicsHandler mush = inObj.GetComponent<MultipleGraphicsHandler>();
                if(mush != null)
                {
                    ltImagePaths.AddRange(mush.GetImagePaths());
                }
            }
            return ltImagePaths;
        }

        public static void ApplyGreyMaterial(this GameObject inObj)
        {
            // ReferenceEquals bypasses UnityEngine.Object's overloaded null check, so these tests
            // only reject true null references.
            if (!ReferenceEquals(inObj, null))
            {
                Material mat = Resources.Load<Material>("Materials/StencilGrey");
                // If the material cannot be loaded, neither this object nor any child is changed.
                if (!ReferenceEquals(mat, null))
                {
                    Image img = inObj.GetComponent<Image>();
                    if (!ReferenceEquals(img, null))
                    {
                        img.material = mat;
                    }

                    Text txt = inObj.GetComponent<Text>();
                    // Text that already uses the grey material is skipped, so the colour
                    // multiplication below is not applied again on repeated calls.
                    if (!ReferenceEquals(txt, null) && !ReferenceEquals(txt.material, mat))
                    {
                        if (!ReferenceEquals(txt.material, null))
                        {
                            // The old material's tint is folded into the text colour so it
                            // survives the material swap; for example, a channel of 0.8 with a
                            // material channel of 0.5 becomes 0.4.
                            txt.color *= txt.material.color;
                        }
                        txt.material = mat;
                    }

                    // The recursion covers every descendant, not just direct children.
                    for (int i = 0; i < inObj.transform.childCount; i++)
                    {
                        ApplyGreyMaterial(inObj.transform.GetChild(i).gameObject);
                    }
                }
            }
        }
        public static Neuron.CSize GetFrameSize(this GameObject inObj)
        {
            // The size comes from the RectTransform's local rect, so scaling by parents or the
            // canvas is not included.
            RectTransform lrt = inObj.GetComponent<RectTransform>();
            Rect lrtRect = lrt.rect;
            return Neuron.CGeometry.CSizeMake(lrtRect.width, lrtRect.height);
        }

        public static void SetColor(this Object inObj, Neuron.CRect inColor)
        {
            // The colour arrives as a Neuron.CRect. Text and Outline convert it with the font
            // colour converter, while a GameObject's Image uses ConvertToUnityColor. Any other
            // object, and a GameObject without an Image, is left unchanged.
            if (inObj is Text)
            {
                Text txt = inObj as Text;
                txt.color = UIUtilities.ConvertToUnityFontColor(inColor);
            }
			else if (inObj is Outline)
			{
				Outline olTxt = inObj as Outline;
				olTxt.effectColor = UIUtilities.ConvertToUnityFontColor(inColor);
			}
            else if (inObj is GameObject)
            {
                GameObject go = inObj as GameObject;
                Image img = go.GetComponent<Image>();
                if (img != null)
                {
                    img.color = UIUtilities.ConvertToUnityColor(inColor);
                }
            }
        }

        public static void SetIsVisible(this GameObject inObj, bool inIsVisible)
        {
            if (inObj != null)
            {
                inObj.SetActive(inIsVisible);
            }
        }

        public static bool IsVisible(this GameObject inObj)
        {
            if (inObj != null)
            {
                // activeSelf reflects only this object's own flag, so an object under an inactive
                // parent still reports true.
                return inObj.activeSelf;
            }
            return false;
        }
        public static bool IsAnimating(this GameObject inObj)
        {
            bool lIsAnimationg = false;
            GuideAnimationElement gae = inObj.GetComponent<GuideAnimationElement>();
            // Any GuideAnimationElement counts as animating, whatever it is doing. Otherwise only
            // LeanTween tweens on this object itself are checked, not those on its children.
            if (gae)
            {
                lIsAnimationg = true;
            }
            else
            {
                if (LeanTween.isTweening(inObj))
                {
                    lIsAnimationg = true;
                }
            }
            return lIsAnimationg;
        }

        public static void RemoveAllAnimations(this GameObject inObj)
        {
            GuideAnimationElement gae = inObj.GetComponent<GuideAnimationElement>();
            if (gae != null)
            {
                gae.SetLoop(false);
                UnityEngine.Object.Destroy(gae);
            }
            // Iterating backwards keeps the remaining indices valid while children are detached.
            // Only direct children that carry an AnimationElement are removed.
            for (int i = inObj.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = inObj.transform.GetChild(i);
                if ((child.gameObject.GetComponent<AnimationElement>() != null))
                {
                    child.SetParent(null);
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
        }

        public static void SetLocalizedImagePath(this GameObject inObj, string inImagePath)
        {
            if (inObj != null)
            {
                LocalizedImage li = inObj.GetComponent<LocalizedImage>();
                // A LocalizedImage is added on demand, so the path can be set on any non-null
                // object.
                if(li == null)
                {
                    li = inObj.AddComponent<LocalizedImage>();
                }
                if(li != null)
                {
                    li.SetImagePath(inImagePath);
                }
            }
       }
    }
}

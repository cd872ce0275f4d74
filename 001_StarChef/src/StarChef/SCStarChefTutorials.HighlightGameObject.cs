/*
 * Adds or removes a tutorial highlight on a UI GameObject, in one of three styles: an animated
 * arrow attached as a child of the element, a glowing image inserted as a sibling just behind it,
 * or a resize animation played on the element itself. A fourth style, the paper type, does nothing
 * either way. The arrow and the glow both use the object name SC_UI_ELEMENT_HIGHLIGHT_TAG, and the
 * remove path finds them by that name. It looks under the element for the arrow and under the
 * element's parent for the glow. Where the arrow sits and which way it turns depends on the
 * caller's tag values, the device type and the current tutorial number.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;

namespace StarChef
{
public partial class SCStarChefTutorials
{
    /// <summary>
    /// Turns a highlight on or off for inElement. The four tag parameters only choose where the
    /// arrow goes and which glow image is used; with all of them at 0 the arrow takes the final
    /// fallback placement. A null element is ignored.
    /// </summary>
    public void HighlightUIElement(GameObject inElement, SCTutHighlightTypes inHighlightType = SCTutHighlightTypes.eSCTutUIElementArrowHighlight, bool inState = true, uint inUISceneTag = 0, uint inTag = 0, uint inChildTag = 0, uint inSubChildTag = 0)
    {
        if(inElement != null)
        {
            // With inState true a highlight is created; with inState false the matching highlight
            // is removed.
            if(inState == true)
            {
                switch(inHighlightType)
                {
                    case SCTutHighlightTypes.eSCTutUIElementArrowHighlight:
                    {
                        // If a child with the highlight name already exists, nothing is rebuilt or
                        // moved. Calling this again for an arrow that is already shown changes
                        // nothing.
                        GameObject lHighlightObject = inElement.ChildWithName("SC_UI_ELEMENT_HIGHLIGHT_TAG");
                        if(lHighlightObject == null)
                        {
                            // The element's own size is read here and used later by the branches
                            // that place the arrow at a fraction of the element's width.
                            RectTransform lElementRectTransform = inElement.GetComponent<RectTransform>();
                            // The holder object sets where the arrow sits and how big it is. The
                            // arrow object inside it sets which way it points.
                            lHighlightObject = new GameObject();
                            RectTransform lHighlightRectTransform = lHighlightObject.AddComponent<RectTransform>();
                            lHighlightObject.name = "SC_UI_ELEMENT_HIGHLIGHT_TAG";
                            // The holder is attached before its scale and position are set, so
                            // every later value is relative to the element.
                            inElement.AddChild(lHighlightObject);

                            // Starting scale: 0.5 on devices other than iPad and 0.8 on iPad.
                            // Several tag branches below replace it.
                            if(SCUtilities.IsDeviceIPad() == false)
                            {
                                lHighlightRectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
                            }
                            else
                            {
                                lHighlightRectTransform.localScale = new Vector3(0.8f, 0.8f, 1f);
                            }

                            Neuron.CSize lSize;
                            // The base arrow size of 160 by 80 goes through the UI scaling helper,
                            // so the pixel offsets below grow with the screen scale.
                            lSize = SCUtilities.GetUIScaledSize(Neuron.CGeometry.CSizeMake(160f, 80f));
                            Vector2 lHighlightArrowSize = new Vector2(lSize.width, lSize.height);
                            // Vector2 is a struct, so the offset is an independent copy. Changing
                            // lHighlightArrowSize later, as the 5059 branch does, leaves the
                            // offset at the original size.
                            Vector2 lHighlightArrowOffset = lHighlightArrowSize;

                            GameObject lHighlightArrow = new GameObject();
                            RectTransform lHightLightArrowRectTransform = lHighlightArrow.AddComponent<RectTransform>();
                            lHighlightObject.AddChild(lHighlightArrow);
                            // The arrow takes the full scaled size inside the holder. Later
                            // branches move the holder in multiples of that size.
                            lHightLightArrowRectTransform.sizeDelta = lHighlightArrowSize;
                            // The arrow animation is loaded onto the inner arrow object. Rotating
                            // that object below turns the animated arrow without moving the
                            // holder.
                            AnimationManager.Instance().LoadAnimationForElement(lHighlightArrow, "ui/tutorial_arrow_anim");

                            // The else-if chain is checked in order and the first match wins.
                            // Branches that test inUISceneTag are reached only when inTag matched
                            // none of the tag-only tests above them. For example, inTag 5040 with
                            // inUISceneTag 50001 takes the 5040 branch.
                            if(inTag == 5151 || inTag == 5401 || inTag == 9495)
                            {
                                lHighlightRectTransform.localPosition = new Vector3(0f, 0f, 0f);
                                // AngleAxis around Vector3.forward rotates in the screen plane.
                                // Here the arrow turns 180 degrees from its unrotated direction
                                // and stays centred on the element.
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-180f, Vector3.forward);
                            }
                            else if(inTag == 5010)
                            {
                                // The element's own scale is folded into the holder's scale, so
                                // the arrow keeps its proportion on a button that is already
                                // scaled.
                                Vector3 lButtonScale = inElement.transform.localScale;
                                if(SCUtilities.IsDeviceIPhoneX() == true)
                                {
                                    // On iPhone X the holder is squeezed to 0.2 of the button's x
                                    // scale, nudged 17 units right and tilted to 70 degrees
                                    // instead of 90. It is raised to 1.45 arrow heights plus 3.
                                    lHighlightRectTransform.localScale = new Vector3(lButtonScale.x * 0.2f, lButtonScale.y * 0.8f, 1f);
                                    lHighlightRectTransform.localPosition = new Vector3(17f, lHighlightArrowSize.y * 1.45f + 3f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(70f, Vector3.forward);
                                }
                                else
                                {
                                    lHighlightRectTransform.localScale = new Vector3(lButtonScale.x * 0.8f, lButtonScale.y * 0.8f, 1f);
                                    // On other devices it sits straight above the button, 1.45
                                    // arrow heights up, and points at 90 degrees.
                                    lHighlightRectTransform.localPosition = new Vector3(0f, lHighlightArrowSize.y * 1.45f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
                                }
                            }
                            else if(inTag == 2003)
                            {
                                lHighlightRectTransform.localPosition = new Vector3(0f, 0f, 0f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-90f, Vector3.forward);
                            }
                            else if(inTag == 4450)
                            {
                                // For this tag the current tutorial number is checked first. Only
                                // when it is neither 121 nor 122 do the child-tag tests below
                                // decide the placement.
                                uint lCurrentTutorial = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                                if(lCurrentTutorial == 121)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, 0f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-180f, Vector3.forward);
                                }
                                else if(lCurrentTutorial == 122)
                                {
                                    if(SCUtilities.IsDeviceIPad() == true)
                                    {
                                        // Tutorial 122 moves the arrow right by a fraction of the
                                        // element's width: 0.95 on iPad and 0.9 elsewhere. No
                                        // rotation is set, so the arrow object keeps the rotation
                                        // it was created with.
                                        lHighlightRectTransform.localPosition = new Vector3(lElementRectTransform.sizeDelta.x * 0.95f, 0f, 0f);
                                    }
                                    else
                                    {
                                        lHighlightRectTransform.localPosition = new Vector3(lElementRectTransform.sizeDelta.x * 0.9f, 0f, 0f);
                                        // On devices other than iPad the holder's scale is
                                        // replaced as well: 0.85 uniform for the iPhone 5 layout
                                        // schema, otherwise 0.8 wide by 0.5 high.
                                        if(SCSchemaManager.GetSchemaType() == SCSchemaType.eSCSchemaTypeIPhon5)
                                        {
                                            lHighlightRectTransform.localScale = new Vector3(0.85f, 0.85f, 1f);
                                        }
                                        else
                                        {
                                            lHighlightRectTransform.localScale = new Vector3(0.8f, 0.5f, 1f);
                                        }
                                    }
                                }
                                else if(inChildTag == 4172)
                                {
                                    // Child tag 4172 puts the arrow left of centre, at 0.55 of the
                                    // element's width, turned 180 degrees. Child tag 4456 puts it
                                    // right, at 0.85 of the width, at 0 degrees.
                                    lHighlightRectTransform.localPosition = new Vector3(-lElementRectTransform.sizeDelta.x * 0.55f, 0f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                                }
                                else if(inChildTag == 4456)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(lElementRectTransform.sizeDelta.x * 0.85f, 0f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(0f, Vector3.forward);
                                }
                                else
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, 0f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                                }
                            }
                            else if(inTag == 4140)
                            {
                                // The same tutorial-number test as the 4450 branch. For any other
                                // tutorial number this branch sets neither position nor rotation.
                                uint lCurrentTutorial = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                                if(lCurrentTutorial == 121)
                                {
                                    // The holder first goes two element widths to the left. On
                                    // devices other than iPad the next assignment overwrites it
                                    // with one width. For an element 100 wide that is x = -200 on
                                    // iPad and x = -100 elsewhere.
                                    lHighlightRectTransform.localPosition = new Vector3(-lElementRectTransform.sizeDelta.x * 2f, 0f, 0f);
                                    if(SCUtilities.IsDeviceIPad() == false)
                                    {
                                        lHighlightRectTransform.localPosition = new Vector3(-lElementRectTransform.sizeDelta.x * 1f, 0f, 0f);
                                    }

                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-180f, Vector3.forward);
                                }
                                else if(lCurrentTutorial == 122)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, 0f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-180f, Vector3.forward);
                                }
                            }
                            else if(inTag == 4986)
                            {
                                // Only sub-child tag 4564 gets the leftward, rotated placement.
                                // Every other value of inSubChildTag centres the holder and sets
                                // no rotation.
                                if(inSubChildTag == 4564)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(-lElementRectTransform.sizeDelta.x * 2f, 0f, 0f);
                                    if(SCUtilities.IsDeviceIPad() == false)
                                    {
                                        lHighlightRectTransform.localPosition = new Vector3(-lElementRectTransform.sizeDelta.x * 1f, 0f, 0f);
                                    }

                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                                }
                                else
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, 0f, 0f);
                                }
                            }
                            else if(inTag == 5649 || inTag == 2004)
                            {
                                Vector3 lButtonScale = inElement.transform.localScale;
                                lHighlightRectTransform.localScale = new Vector3(lButtonScale.x * 0.8f, lButtonScale.y * 0.8f, 1f);
                                // Both tags share the same scale, but only 5649 gets the iPhone X
                                // variant. Tag 2004 always takes the straight-up placement.
                                if(inTag == 5649 && SCUtilities.IsDeviceIPhoneX() == true)
                                {
                                    // On iPhone X the arrow moves 20 units left, 1.5 arrow heights
                                    // up, and tilts to 110 degrees.
                                    lHighlightRectTransform.localPosition = new Vector3(-20f, lHighlightArrowSize.y * 1.5f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(110f, Vector3.forward);
                                }
                                else
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, lHighlightArrowSize.y * 1.5f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);                                    
                                }
                            }
                            else if(inTag == 9037)
                            {
                                // Only child tags 10047 and 10049 get a placement here. With any
                                // other child tag the holder is left as created.
                                if(inChildTag == 10047)
                                {
                                    // Because the offset equals the size, x works out to -0.3 of
                                    // the arrow width and y to 0. With a scaled size of 160 by 80
                                    // the holder goes to (-48, 0).
                                    lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowOffset.x + lHighlightArrowSize.x * 0.7f, lHighlightArrowOffset.y - lHighlightArrowSize.y, 0f);
                                    lHighlightRectTransform.localScale = new Vector3(0.7f, 0.7f, 1f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                                }
                                else if(inChildTag == 10049)
                                {
                                    // Here x works out to 1.2 of the arrow width and y to 0: (192,
                                    // 0) for a 160 by 80 arrow. Rotation and scale keep their
                                    // starting values.
                                    lHighlightRectTransform.localPosition = new Vector3(lHighlightArrowOffset.x + lHighlightArrowSize.x * 0.2f, lHighlightArrowOffset.y - lHighlightArrowSize.y, 0f);
                                }
                            }
                            else if(inTag == 5582)
                            {
                                // The holder goes one full arrow height below the element's
                                // centre, is scaled to 0.7, and the arrow turns -90 degrees.
                                lHighlightRectTransform.localPosition = new Vector3(0f, -lHighlightArrowOffset.y, 0f);
                                lHighlightRectTransform.localScale = new Vector3(0.7f, 0.7f, 1f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-90f, Vector3.forward);
                            }
                            else if(inTag == 10034)
                            {
                                // The offset still equals the size at this point, so the x term is
                                // zero and the arrow sits centred one arrow height below the
                                // element.
                                lHighlightRectTransform.localPosition = new Vector3((lHighlightArrowOffset.x - lHighlightArrowSize.x) / 2f, -lHighlightArrowSize.y, 0f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-90f, Vector3.forward);
                            }
                            else if(inUISceneTag == 15029 && inTag == 9032 && inSubChildTag == 10043)
                            {
                                // Same placement as the previous branch but mirrored: one arrow
                                // height above the element, rotated to 90 degrees. It applies only
                                // when all three tags match.
                                lHighlightRectTransform.localPosition = new Vector3((lHighlightArrowOffset.x - lHighlightArrowSize.x) / 2f, lHighlightArrowSize.y, 0f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
                            }
                            else if(inUISceneTag == 15029 && inTag == 60402 && inSubChildTag == 9485)
                            {
                                // The x term is again zero. The arrow sits 1.5 arrow heights above
                                // the element at 0.4 scale: y = 120 for an 80-high arrow.
                                lHighlightRectTransform.localPosition = new Vector3((lHighlightArrowOffset.x - lHighlightArrowSize.x) * 0.05f, lHighlightArrowSize.y * 1.5f, 0f);
                                lHighlightRectTransform.localScale = new Vector3(0.4f, 0.4f, 1f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
                            }
                            else if(inUISceneTag == 1003 && inTag == 2077)
                            {
                                // The scale here is a fixed 0.7 and does not take the element's
                                // own scale into account, unlike the 5010 and 2005 branches.
                                lHighlightRectTransform.localScale = new Vector3(0.7f, 0.7f, 1f);
                                if(SCUtilities.IsDeviceIPhoneX() == true)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(17f, lHighlightArrowSize.y * 1.5f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(70f, Vector3.forward);
                                }
                                else
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, lHighlightArrowSize.y * 1.5f, 0f);
                                    lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
                                }
                            }
                            else if(inUISceneTag == 15017 && inTag == 4314)
                            {
                                // Below the element on both device types: a full arrow height on
                                // iPad and 0.625 of it elsewhere. For an 80-high arrow that is -80
                                // or -50.
                                if(SCUtilities.IsDeviceIPad() == true)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, -lHighlightArrowSize.y, 0f);
                                }
                                else
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(0f, -lHighlightArrowSize.y * 0.625f, 0f);
                                }
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-90f, Vector3.forward);
                            }
                            else if(inTag == 5040)
                            {
                                // Moves one arrow width to the left and slightly down by 0.3 of
                                // its height, at 0.7 scale, turned 180 degrees.
                                lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowOffset.x, -lHighlightArrowSize.y * 0.3f, 0f);
                                lHighlightRectTransform.localScale = new Vector3(0.7f, 0.7f, 1f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                            }
                            else if(inTag == 2005)
                            {
                                Vector3 lButtonScale = inElement.transform.localScale;
                                lHighlightRectTransform.localScale = new Vector3(lButtonScale.x * 0.8f, lButtonScale.y * 0.8f, 1f);
                                // The x offset uses the arrow's height, not its width. For an
                                // 80-high arrow the holder sits 120 units left of the element.
                                lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowSize.y * 1.5f, 0f, 0f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                            }
                            else if(inTag == 5059)
                            {                                
                                if(SCUtilities.IsDeviceIPad() == true)
                                {
                                    // On iPad only the height used for the y position grows by
                                    // half: 80 becomes 120. The x position still uses the
                                    // untouched offset copy.
                                    lHighlightArrowSize.y *= 1.5f;
                                }
                                lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowOffset.x, -lHighlightArrowSize.y, 0f);
                                lHighlightRectTransform.localScale = new Vector3(0.7f, 0.7f, 1f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                            }
                            else if(inTag == 4067)
                            {
                                // The holder sits 1/1.5 of an arrow width to the left. For a
                                // 160-wide arrow that is about -106.7, with y at -8.
                                lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowOffset.x / 1.5f, -lHighlightArrowSize.y * 0.1f, 0f);
                                lHighlightRectTransform.localScale = new Vector3(0.7f, 0.7f, 1f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.forward);
                            }
                            else if(inUISceneTag == 50001)
                            {
                                // This branch is matched by the scene tag alone. On iPad the
                                // position gets fixed extra offsets of +20 in x and -80 in y on
                                // top of the width-based value.
                                if(SCUtilities.IsDeviceIPad() == true)
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowOffset.x / 3f + 20f, -lHighlightArrowSize.y * 0.1f - 80f, 0f);
                                }
                                else
                                {
                                    lHighlightRectTransform.localPosition = new Vector3(-lHighlightArrowOffset.x / 1.7f, -lHighlightArrowSize.y * 0.1f, 0f);
                                }
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-90f, Vector3.forward);
                            }
                            else
                            {
                                // Fallback for every tag combination not matched above: centred
                                // one arrow height below the element, turned -90 degrees.
                                lHighlightRectTransform.localPosition = new Vector3(0f, -lHighlightArrowSize.y, 0f);
                                lHightLightArrowRectTransform.localRotation = Quaternion.AngleAxis(-90f, Vector3.forward);
                            }
                        }
                        break;
                    }
                    case SCTutHighlightTypes.eSCTutUIElementGlowHighlight:
                    {
                        // Unlike the arrow path, the glow path does not look for an existing
                        // highlight first. It always builds a new glow object.
                        GameObject lHighlightGlow = new GameObject();
                        RectTransform lHighlightTransform = lHighlightGlow.AddComponent<RectTransform>();
                        Image lHighlightGraphic = lHighlightGlow.AddComponent<Image>();
                        // With raycasting off, taps pass through the glow to the element it sits
                        // behind.
                        lHighlightGraphic.raycastTarget = false;
                        lHighlightGlow.name = "SC_UI_ELEMENT_HIGHLIGHT_TAG";
                        // The glow is added to the element's parent, not to the element, so it is
                        // a sibling. Copying the element's localPosition then lines the two up in
                        // the same parent space.
                        inElement.transform.parent.gameObject.AddChild(lHighlightGlow);
                        // The glow is placed one sibling slot before the element. Unity UI draws
                        // earlier siblings first, so the glow renders behind the element.
                        lHighlightGlow.transform.SetSiblingIndex(inElement.transform.GetSiblingIndex() - 1);
                        if(inTag == 5040)
                        {
                            // Tag 5040 uses a 192 by 192 glow with one image, tag 5151 uses a wide
                            // 388 by 160 button glow, and every other tag falls back to a 128 by
                            // 128 glow with a third image. All three sizes go through the UI
                            // scaling helper.
                            Neuron.CSize lButtonSize = SCUtilities.GetUIScaledSize(Neuron.CGeometry.CSizeMake(192f, 192f));
                            lHighlightTransform.sizeDelta = new Vector2(lButtonSize.width, lButtonSize.height);
                            lHighlightTransform.localPosition = inElement.transform.localPosition;
                            UIUtilities.FillImage(lHighlightGraphic, "assets/images/ui_graphics/order_scene/order_paper_glow.png", null, "gen_texture/", true);
                        }
                        else if(inTag == 5151)
                        {
                            Neuron.CSize lButtonSize = SCUtilities.GetUIScaledSize(Neuron.CGeometry.CSizeMake(388f, 160f));
                            lHighlightTransform.sizeDelta = new Vector2(lButtonSize.width, lButtonSize.height);
                            lHighlightTransform.localPosition = inElement.transform.localPosition;
                            UIUtilities.FillImage(lHighlightGraphic, "assets/images/ui_graphics/common/button_glow.png", null, "gen_texture/", true);
                        }
                        else
                        {
                            Neuron.CSize lButtonSize = SCUtilities.GetUIScaledSize(Neuron.CGeometry.CSizeMake(128f, 128f));
                            lHighlightTransform.sizeDelta = new Vector2(lButtonSize.width, lButtonSize.height);
                            lHighlightTransform.localPosition = inElement.transform.localPosition;
                            UIUtilities.FillImage(lHighlightGraphic, "assets/images/ui_graphics/common/close_glow.png", null, "gen_texture/", true);
                        }
                        // The blink animation is loaded onto the glow object itself, so the
                        // element's own animations are untouched.
                        AnimationManager.Instance().LoadGuideAnimationForElement(lHighlightGlow, "guide/button_blink_anim");
                        break;
                    }
                    case SCTutHighlightTypes.eSCTutUIElementAnimationHighlight:
                    {
                        // Existing animations are cleared first, so the resize animation does not
                        // stack on top of whatever was already playing on the element.
                        GameObject_Ext.RemoveAllAnimations(inElement);
                        AnimationManager.Instance().LoadGuideAnimationForElement(inElement, "guide/button_resize_anim");
                        break;
                    }
                    // The paper type has no effect, whether it is being turned on or off.
                    case SCTutHighlightTypes.eSCTutUIElementAnimationPaper:
                    {
                        break;
                    }
                    default:
                        break;
                }
            }
            else
            {
                // Removing the animation highlight clears every animation on the element, not only
                // the resize animation added above.
                if(inHighlightType == SCTutHighlightTypes.eSCTutUIElementAnimationHighlight)
                {
                    GameObject_Ext.RemoveAllAnimations(inElement);
                }
                else if(inHighlightType == SCTutHighlightTypes.eSCTutUIElementGlowHighlight)
                {
                    // The glow is searched for under the parent because that is where the on path
                    // placed it. Only the first child found with the shared name is removed.
                    GameObject lHighlightObject = inElement.transform.parent.gameObject.ChildWithName("SC_UI_ELEMENT_HIGHLIGHT_TAG");
                    if(lHighlightObject != null)
                    {
                        lHighlightObject.RemoveFromParent();
                    } 
                }
                else if(inHighlightType != SCTutHighlightTypes.eSCTutUIElementAnimationPaper)
                {
                    // Any type other than the three handled above, including the arrow, is removed
                    // by looking for the named child directly under the element.
                    GameObject lHighlightObject = inElement.ChildWithName("SC_UI_ELEMENT_HIGHLIGHT_TAG");
                    if(lHighlightObject != null)
                    {
                        lHighlightObject.RemoveFromParent();
                    }
                }
            }
        }
    }
}
}

/*
 * Places and removes tutorial highlights on UI elements, and moves the tutorial forward for the
 * player's current level. HighlightUIElement finds a target in the current UI render scene by
 * walking up to four levels of tags. With inState true it adds an arrow, glow or resize animation
 * to the target; with inState false it removes the matching one. ShowTutorialForLevel reads the
 * current level and tutorial number from the tutorial manager, shows the step for that level, and
 * completes any steps whose game condition already holds. Level 5 can also open the chef circle
 * scene, either at once or after a one-second delay through OpenChefCircleForTutorials.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public partial class SCStarChefTutorials
	{
		/// <summary>
		/// Finds the target element and then adds or removes one kind of highlight on it. The
		/// lookup is scene tag, then inTag, then optional child and sub-child tags; a zero tag
		/// skips that level. If any level is not found, the method returns without changing
		/// anything. Each highlight kind is stored in a different place: the arrow is a tagged
		/// child of the target, the glow is a tagged sibling under the target's parent, and the
		/// animations run on the target itself. The removal branches look in those same places.
		/// </summary>
		public void HighlightUIElement(uint inUISceneTag, uint inTag, SCTutHighlightTypes inHighlightType = SCTutHighlightTypes.eSCTutUIElementArrowHighlight, bool inState = true, uint inChildTag = 0u, uint inSubChildTag = 0u)
		{
			CRenderScene renderScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().renderScene;
			CRenderElement cRenderElement = null;
			// A scene tag of 0 means inTag is searched directly under the root render element of
			// the UI scene.
			if (inUISceneTag > 0u)
			{
				cRenderElement = renderScene.renderElement.ChildWithTag(inUISceneTag, false);
			}
			else
			{
				cRenderElement = renderScene.renderElement;
			}
			CRenderElement cRenderElement2 = null;
			if (cRenderElement != null)
			{
				cRenderElement2 = cRenderElement.ChildWithTag(inTag, false);
				if (inChildTag > 0u && cRenderElement2 != null)
				{
					// These tags are list elements, so the child tag is read as a 1-based cell
					// number and not as a tag. For example, child tag 5 becomes 4, and the call is
					// GetObjectAtIndex(4 % 2 = 0, 4 / 2 = 2). The sub-child tag is then searched
					// inside that cell.
					if (inTag == 4067u || inTag == 9032u || inTag == 60402u || inTag == 60404u)
					{
						// Without this decrement, a child tag of 0 would fit the index math, but 0
						// never gets here because of the inChildTag > 0 check above.
						inChildTag -= 1u;
						CListElement component = cRenderElement2.gameObject.GetComponent<CListElement>();
						cRenderElement2 = component.GetObjectAtIndex((int)(inChildTag % 2u), (int)(inChildTag / 2u));
					}
					else
					{
						cRenderElement2 = cRenderElement2.ChildWithTag(inChildTag, false);
					}
					if (inSubChildTag > 0u && cRenderElement2 != null)
					{
						cRenderElement2 = cRenderElement2.ChildWithTag(inSubChildTag, false);
					}
				}
			}
			if (cRenderElement2 == null)
			{
				return;
			}
			if (inState)
			{
				switch (inHighlightType)
				{
				case SCTutHighlightTypes.eSCTutUIElementArrowHighlight:
				{
					// The arrow is created only when the target has no child with the highlight
					// tag yet. If one exists, calling the method again leaves it as it is, so
					// repeated calls do not stack arrows.
					CRenderElement cRenderElement3 = cRenderElement2.ChildWithTag(SC_UI_ELEMENT_HIGHLIGHT_TAG);
					if (cRenderElement3 == null)
					{
						cRenderElement3 = new GameObject().AddComponent<CRenderElement>();
						cRenderElement2.AddChild(cRenderElement3, false);
						cRenderElement3.SetTag(SC_UI_ELEMENT_HIGHLIGHT_TAG);
						// The arrow container starts at half the target's scale, or 0.8 of it on
						// the IsDeviceIPad branch. For example, a target scale of 1.0 gives 0.5 or
						// 0.8. Some tag branches below override this scale.
						if (!SCUtilities.IsDeviceIPad())
						{
							CPoint scaleValue = cRenderElement2.GetScaleValue();
							cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue.x * 0.5f, scaleValue.y * 0.5f));
						}
						else
						{
							CPoint scaleValue2 = cRenderElement2.GetScaleValue();
							cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue2.x * 0.8f, scaleValue2.y * 0.8f));
						}
						// The container is clear-coloured, so only the animated child inside it is
						// visible.
						cRenderElement3.SetColor(SCDefaults.SC_CLEAR_COLOR);
						// cSize is the arrow's base size of 160x80, after UI scaling. uISize is
						// the target's touch-rect size in UI units. Every placement formula below
						// positions the arrow from these two sizes.
						CSize cSize = SCUtilities.GetUIScaledSize(CGeometry.CSizeMake(160f, 80f));
						CSize uISize = SCUserInterfaceManager.Instance().GetUISize(cRenderElement2.GetTouchRect().size);
						CRenderElement cRenderElement4 = new GameObject().AddComponent<CRenderElement>();
						cRenderElement4.SetFrame(CGeometry.CRectMake(0f, 0f, cSize.width, cSize.height), false);
						cRenderElement3.AddChild(cRenderElement4, false);
						// The arrow animation is loaded onto the inner element. AlwaysPlay is set
						// on the helper that the load returns.
						CAnimatorHelper helper = SCSchemaManager.Instance.LoadAnimationForElement(cRenderElement4, renderScene, "ui/tutorial_arrow_anim", string.Empty, "assets/images/ui_graphics/common", true, 1, null);
						helper.AlwaysPlay = true;
						// The inner element's anchor is set to its own centre, so each
						// SetRotationAngle below turns the arrow about its middle.
						cRenderElement4.SetAnchorPoint(CGeometry.CPointMake(cSize.width / 2f, cSize.height / 2f));
						if (SCUtilities.IsDeviceIPad())
						{
							uint currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
							// For the IsDeviceIPad case with tutorial 125 only, the container's
							// sorting order is raised to 2.
							if (currentTutorialNumber == 125u)
							{
								cRenderElement3.UpdateSortingOrder(2, true);
							}
						}
						// Each branch below sets the container frame relative to the target and
						// sets the inner element's rotation to point the arrow. Branches are
						// tested in order, and the first match wins. A tag listed in an earlier
						// branch never reaches the later combined scene/tag checks.
						if (inTag == 5151u || inTag == 5401u || inTag == 9495u)
						{
							// These targets get the arrow to their left, placed one arrow width
							// out, and rotated -180.
							cRenderElement3.SetFrame(CGeometry.CRectMake(-1f * cSize.width, (uISize.height - cSize.width) / 2f + SCUtilities.GetUIScaledY(20f), cSize.width, cSize.height), false);
							cRenderElement4.SetRotationAngle(-180f);
						}
						else if (inTag == 5010u)
						{
							if (!SCUtilities.IsDeviceIPad())
							{
								CPoint scaleValue3 = cRenderElement2.GetScaleValue();
								cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue3.x, scaleValue3.y));
								// The x value centres a half-width arrow over the target. For
								// example, with uISize.width 200 and cSize.width 160: (200 - 80) *
								// 0.5 = 60. The y value is two arrow heights negative.
								cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width * 0.5f) * 0.5f, (0f - cSize.height) * 2f, cSize.width, cSize.height), false);
							}
							else
							{
								CPoint scaleValue4 = cRenderElement2.GetScaleValue();
								cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue4.x * 0.8f, scaleValue4.y * 0.8f));
								cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width * 0.5f) * 0.5f, (0f - cSize.height) * 1.75f, cSize.width, cSize.height), false);
							}
							cRenderElement4.SetRotationAngle(-90f);
						}
						else if (inTag == 2003u)
						{
							cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width) / 2f, 0f - cSize.height - SCUtilities.GetUIScaledY(30f), cSize.width, cSize.height), false);
							cRenderElement4.SetRotationAngle(-90f);
						}
						else if (inTag == 4450u)
						{
							// For this tag, the placement also depends on the current tutorial
							// number. Tutorials 121 and 122 have their own positions, and every
							// other number uses the last else branch.
							uint currentTutorialNumber2 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
							if (currentTutorialNumber2 == 121)
							{
								cRenderElement3.SetFrame(CGeometry.CRectMake(0f - uISize.width + cSize.width * 0.3f, uISize.height - cSize.height * 1f, cSize.width, cSize.height), false);
								cRenderElement4.SetRotationAngle(180f);
							}
							else if (currentTutorialNumber2 == 122)
							{
								if (SCUtilities.IsDeviceIPad())
								{
									cRenderElement3.SetFrame(CGeometry.CRectMake(uISize.width, uISize.height - cSize.height * 0.6f, cSize.width, cSize.height), false);
									cRenderElement4.SetRotationAngle(0f);
								}
								else
								{
									cRenderElement3.SetFrame(CGeometry.CRectMake(uISize.width, (0f - uISize.height) + cSize.height * 0.4f, cSize.width, cSize.height), false);
									// Only on the non-IsDeviceIPad branch of tutorial 122 is the
									// container scale forced to a fixed 0.85 or 0.8, chosen by
									// schema type. This replaces the scale taken from the target
									// earlier.
									if (SCSchemaManager.GetSchemaType() == SCSchemaType.eSCSchemaTypeIPhon5)
									{
										cRenderElement3.SetScaleValue(CGeometry.CPointMake(0.85f, 0.85f));
									}
									else
									{
										cRenderElement3.SetScaleValue(CGeometry.CPointMake(0.8f, 0.8f));
									}
								}
							}
							else
							{
								cRenderElement3.SetFrame(CGeometry.CRectMake(0f - uISize.width + cSize.width * 0.3f, uISize.height - cSize.height * 2f, cSize.width, cSize.height), false);
								cRenderElement4.SetRotationAngle(180f);
							}
							// The container's own anchor is centred so that its frame offsets are
							// taken from its middle.
							cRenderElement3.SetAnchorPoint(CGeometry.CPointMake(cSize.width / 2f, cSize.height / 2f));
						}
						else if (inTag == 4140u)
						{
							uint currentTutorialNumber3 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
							// These two checks are separate ifs, not an else chain. For any other
							// tutorial number, the frame is left unset and the rotation stays at
							// its default.
							if (currentTutorialNumber3 == 121)
							{
								// Both the x factor (0.01 or 0.1) and the y factor (1.3 or 0.9)
								// switch on IsDeviceIPad. Both factors scale the arrow size.
								cRenderElement3.SetFrame(CGeometry.CRectMake(0f - (uISize.width + cSize.width * ((!SCUtilities.IsDeviceIPad()) ? 0.01f : 0.1f)), uISize.height - cSize.height * ((!SCUtilities.IsDeviceIPad()) ? 1.3f : 0.9f), cSize.width, cSize.height), false);
								cRenderElement4.SetRotationAngle(180f);
							}
							if (currentTutorialNumber3 == 122)
							{
								cRenderElement3.SetFrame(CGeometry.CRectMake(0f - (uISize.width + cSize.width * ((!SCUtilities.IsDeviceIPad()) ? 0.01f : 0.1f)), uISize.height - cSize.height * ((!SCUtilities.IsDeviceIPad()) ? 1f : 0.5f), cSize.width, cSize.height), false);
								cRenderElement4.SetRotationAngle(180f);
							}
							cRenderElement3.SetAnchorPoint(CGeometry.CPointMake(cSize.width / 2f, cSize.height / 2f));
						}
						else if (inTag == 4986u)
						{
							// The offset depends on which sub-child is targeted. Under
							// IsDeviceIPad the integer nudges are larger (40/20 instead of 10/5).
							if (inSubChildTag == 4564u)
							{
								cRenderElement3.SetFrame(CGeometry.CRectMake(0f - uISize.width + cSize.width * 0.5f + ((!SCUtilities.IsDeviceIPad()) ? 10 : 40), uISize.height - cSize.height + ((!SCUtilities.IsDeviceIPad()) ? 5 : 20), cSize.width, cSize.height), false);
							}
							else
							{
								cRenderElement3.SetFrame(CGeometry.CRectMake(0f - uISize.width + cSize.width * 0.7f, uISize.height - cSize.height + 10f, cSize.width, cSize.height), false);
							}
						}
						else if (inTag == 5649u)
						{
							if (!SCUtilities.IsDeviceIPad())
							{
								CPoint scaleValue5 = cRenderElement2.GetScaleValue();
								cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue5.x, scaleValue5.y));
								cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width * 0.5f) * 0.5f, (0f - cSize.height) * 2f, cSize.width, cSize.height), false);
							}
							else
							{
								CPoint scaleValue6 = cRenderElement2.GetScaleValue();
								cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue6.x * 0.8f, scaleValue6.y * 0.8f));
								cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width * 0.8f) * 0.5f, (0f - cSize.height) * 1.75f, cSize.width, cSize.height), false);
							}
							cRenderElement4.SetRotationAngle(-90f);
						}
						else if (inTag == 9037u)
						{
							// Only child tags 10047 and 10049 get a frame. Any other child leaves
							// the container frame unset.
							if (inChildTag == 10047u)
							{
								// Here the frame itself is shrunk to 0.7 of the arrow size. For
								// example, 160x80 becomes 112x56.
								cRenderElement3.SetFrame(CGeometry.CRectMake((float)(0f - uISize.width + cSize.width * 0.7), uISize.height - cSize.height, (float)((float)cSize.width * 0.7), (float)((float)cSize.height * 0.7)), false);
								cRenderElement4.SetRotationAngle(180f);
							}
							else if (inChildTag == 10049u)
							{
								cRenderElement3.SetFrame(CGeometry.CRectMake((float)((float)uISize.width + (float)((float)cSize.width * 0.2)), uISize.height - cSize.height, cSize.width, cSize.height), false);
							}
						}
						else if (inTag == 5582u)
						{
							cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width) * 0.3f, uISize.height + ((!SCUtilities.IsDeviceIPad()) ? 3 : 40), cSize.width * 0.7f, cSize.height * 0.7f), false);
							cRenderElement4.SetRotationAngle(90f);
						}
						else if (inTag == 10034u)
						{
							cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width) / 2f, 0f - cSize.height, cSize.width, cSize.height), false);
							cRenderElement4.SetRotationAngle(-90f);
						}
						else if (inUISceneTag == 15029 && inTag == 9032 && inSubChildTag == 10043)
						{
							cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width) / 2f, cSize.height, cSize.width, cSize.height), false);
							cRenderElement4.SetRotationAngle(90f);
						}
						else if (inUISceneTag == 15029 && inTag == 60402 && inSubChildTag == 9485)
						{
							cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width) * 0.05f, cSize.height * 1.5f, cSize.width * 0.4f, cSize.height * 0.4f), false);
							cRenderElement4.SetRotationAngle(90f);
						}
						else if (inUISceneTag == 1003 && inTag == 2077)
						{
							if (!SCUtilities.IsDeviceIPad())
							{
								CPoint scaleValue7 = cRenderElement2.GetScaleValue();
								cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue7.x, scaleValue7.y));
								cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width * 0.8f) * 0.5f, (0f - cSize.height) * 2f, cSize.width, cSize.height), false);
							}
							else
							{
								CPoint scaleValue8 = cRenderElement2.GetScaleValue();
								cRenderElement3.SetScaleValue(CGeometry.CPointMake(scaleValue8.x * 0.8f, scaleValue8.y * 0.8f));
								cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width * 0.8f) * 0.5f, (0f - cSize.height) * 1.75f, cSize.width, cSize.height), false);
							}
							cRenderElement4.SetRotationAngle(-90f);
						}
						else
						{
							// Default placement: horizontally centred on the target, one arrow
							// height negative on y, and rotated -90. For example, with a width of
							// 200 and an arrow of 160x80, the frame is (20, -80, 160, 80).
							cRenderElement3.SetFrame(CGeometry.CRectMake((uISize.width - cSize.width) / 2f, 0f - cSize.height, cSize.width, cSize.height), false);
							cRenderElement4.SetRotationAngle(-90f);
						}
						// Release is called on the two new elements only after both have been
						// added into the hierarchy.
						cRenderElement4.Release();
						cRenderElement3.Release();
					}
					break;
				}
				case SCTutHighlightTypes.eSCTutUIElementGlowHighlight:
				{
					// Unlike the arrow, the glow is added without checking for an existing one. It
					// goes under the target's parent, one step lower in z-order than the target.
					CRenderElement cRenderElement5 = new GameObject().AddComponent<CRenderElement>();
					cRenderElement5.SetTag(SC_UI_ELEMENT_HIGHLIGHT_TAG);
					cRenderElement5.SetZOrder(cRenderElement2.GetZorder() - 1);
					cRenderElement2.GetParentElement().AddChild(cRenderElement5, false);
					// Both rects are changed to UI units. The parent's rect is used only by the
					// last else branch, to make the glow's position relative to the parent.
					CRect uIRect = SCUserInterfaceManager.Instance().GetUIRect(cRenderElement2.GetTouchRect());
					CRect uIRect2 = SCUserInterfaceManager.Instance().GetUIRect(cRenderElement2.GetParentElement().GetTouchRect());
					if (inTag == 5040)
					{
						// For this tag, the position is shifted by the scene element's frame
						// origin rather than the parent's.
						if (cRenderElement != null)
						{
							uIRect.origin.x -= cRenderElement.GetFrame().origin.x;
							uIRect.origin.y -= cRenderElement.GetFrame().origin.y;
						}
						CSize cSize2 = default(CSize);
						cRenderElement5.SetFrame(CGeometry.CRectMake(uIRect.origin.x + (uIRect.size.width - cSize2.width) / 2f, uIRect.origin.y + (uIRect.size.height - cSize2.height) / 2f, cSize2.width, cSize2.height), false);
						cRenderElement5.SetGraphics(new List<string>
						{
							"assets/images/ui_graphics/order_scene/order_paper_glow.png"
						});
					}
					else if (inTag == 5151)
					{
						CSize cSize3 = default(CSize);
						cRenderElement5.SetFrame(CGeometry.CRectMake(uIRect.origin.x + (uIRect.size.width - cSize3.width) / 2f, uIRect.origin.y + (uIRect.size.height - cSize3.height) / 2f, cSize3.width, cSize3.height), false);
						cRenderElement5.SetGraphics(new List<string>
						{
							"assets/images/ui_graphics/common/button_glow.png"
						});
					}
					else
					{
						CSize cSize4 = default(CSize);
						cRenderElement5.SetFrame(CGeometry.CRectMake(uIRect.origin.x + (uIRect.size.width - cSize4.width) / 2f - uIRect2.origin.x, uIRect.origin.y + (uIRect.size.height - cSize4.height) / 2f - uIRect2.origin.y, cSize4.width, cSize4.height), false);
						cRenderElement5.SetGraphics(new List<string>
						{
							"assets/images/ui_graphics/common/close_glow.png"
						});
					}
					// A looping blink guide animation is loaded onto the glow element before the
					// element is released.
					SCSchemaManager.Instance.LoadGuideAnimationForElement(cRenderElement5, "guide/button_blink_anim", true, null);
					cRenderElement5.Release();
					break;
				}
				case SCTutHighlightTypes.eSCTutUIElementAnimationHighlight:
					// Each of these child tags moves the target's anchor, so that the resize
					// animation scales around that point. For example, tag 9450 with a frame width
					// of 100 puts the anchor at x = 150. Other tags keep their current anchor.
					if (inChildTag == 6054u || inSubChildTag == 6171u)
					{
						CRect frame2 = cRenderElement2.GetFrame();
						cRenderElement2.SetAnchorPoint(new CPoint(frame2.size.width - SCUtilities.GetUIScaledX(5f), frame2.size.height / 2f));
					}
					else if (inChildTag == 6151u)
					{
						CRect frame3 = cRenderElement2.GetFrame();
						cRenderElement2.SetAnchorPoint(new CPoint(frame3.size.width / 2f - SCUtilities.GetUIScaledX(10f), frame3.size.height / 2f));
					}
					else if (inChildTag == 6401u)
					{
						CRect frame4 = cRenderElement2.GetFrame();
						cRenderElement2.SetAnchorPoint(new CPoint(frame4.size.width / 2f - SCUtilities.GetUIScaledX(10f), frame4.size.height / 2f));
					}
					else if (inChildTag == 9450u)
					{
						CRect frame5 = cRenderElement2.GetFrame();
						cRenderElement2.SetAnchorPoint(CGeometry.CPointMake(frame5.size.width * 1.5f, frame5.size.height / 2f));
					}
					// Existing animations are cleared first, so the resize guide animation does
					// not run on top of an earlier one.
					cRenderElement2.RemoveAllAnimations();
					// When the target has an m_Container, the animation is loaded onto that
					// instead of the element itself.
					SCSchemaManager.Instance.LoadGuideAnimationForElement((!(cRenderElement2.m_Container != null)) ? cRenderElement2 : cRenderElement2.m_Container, "guide/button_resize_anim", true, null);
					if (inTag != 4339)
					{
						break;
					}
					// For tag 4339 only, each segmented animation on the target is slowed to 80%
					// of its frame rate, and the result is truncated by the uint cast. For
					// example, 30 becomes 24 and 11 becomes 8.
					foreach (CAnimation animation in cRenderElement2.Animations())
					{
						CSegmentedAnimation cSegmentedAnimation = animation as CSegmentedAnimation;
						if (cSegmentedAnimation != null)
						{
							cSegmentedAnimation.SetFrameRate((uint)((float)cSegmentedAnimation.GetFrameRate() * 0.8f));
						}
					}
					break;
				case SCTutHighlightTypes.eSCTutUIElementAnimationPaper:
					break;
				}
			}
			else if (inHighlightType == SCTutHighlightTypes.eSCTutUIElementAnimationHighlight)
			{
				// Removal for the animation highlight drops every animation on the target, not
				// only the guide one.
				cRenderElement2.RemoveAllAnimations();
			}
			else if (inHighlightType == SCTutHighlightTypes.eSCTutUIElementGlowHighlight)
			{
				// The glow was added to the parent, so it is looked up and removed there.
				if (cRenderElement2.GetParentElement().ChildWithTag(SC_UI_ELEMENT_HIGHLIGHT_TAG) != null)
				{
					cRenderElement2.GetParentElement().ChildWithTag(SC_UI_ELEMENT_HIGHLIGHT_TAG).RemoveFromParent();
				}
			}
			else if (inHighlightType == SCTutHighlightTypes.eSCTutUIElementAnimationPaper)
			{
				// The paper highlight is removed as animation tag 4 on the target. Adding it with
				// inState true does nothing here.
				SCUtilities.RemoveAnimationWithTag(cRenderElement2, 4);
			}
			else if (cRenderElement2.ChildWithTag(SC_UI_ELEMENT_HIGHLIGHT_TAG) != null)
			{
				cRenderElement2.ChildWithTag(SC_UI_ELEMENT_HIGHLIGHT_TAG).RemoveFromParent();
			}
		}

		public void RestoreUIElemenstState(uint inUISceneTag, bool inState)
		{
		}

		public void MovedToFortuneHut(object inObject)
		{
			SCUserInterfaceManager.Instance().GetGameScene().ShowFortuneHutFallAnimation();
		}

		public void ShowVIPSystem(object inObject)
		{
			SCVIPManager.Instance.ShowVIPLoungeLevelUpIntroAnimation();
		}

		/// <summary>
		/// Chooses tutorial steps by the current level number. Levels not listed in the switch do
		/// nothing. After a call to TutorialStepCompleted, the tutorial number is read again before
		/// the next check. This lets several steps whose conditions already hold finish in a single
		/// call, one after another.
		/// </summary>
		public void ShowTutorialForLevel()
		{
			switch (SCUserDetailsManager.Instance.GetCurrentLevelNumber())
			{
			case 1:
				SCTutorialManager.Instance().ShowTutorialStep(10u);
				break;
			case 2:
			{
				SCTutorialManager.Instance().ShowTutorialStep(30u);
				uint currentTutorialNumber4 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				List<SCOrder> pendingOrders2 = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
				// On level 2, if an order wheel order is already pending while tutorial 11 is
				// current, that step is completed at once.
				if (pendingOrders2.Count > 0 && currentTutorialNumber4 == 11)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				break;
			}
			case 3:
			{
				uint currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				SCTutorialManager.Instance().ShowTutorialStep(35u);
				// The chain from 31 to 35 runs only when exactly two tables are registered. Each
				// check sees the number left by the one before it. For example, if completing 31
				// moves the tutorial to 32, the next check completes that step too.
				if (SCRestaurentManager.Instance.GetRegisteredTables().Count == 2)
				{
					currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (currentTutorialNumber5 == 31)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (currentTutorialNumber5 == 32)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (currentTutorialNumber5 == 33)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (currentTutorialNumber5 == 34)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (currentTutorialNumber5 == 120)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					currentTutorialNumber5 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (currentTutorialNumber5 == 35)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
				}
				// If the table count was not 2, this value is the number read before
				// ShowTutorialStep(35). Otherwise it is the number read at the last check in the
				// chain.
				if (currentTutorialNumber5 == 33)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHideStoreMenuBar();
				}
				else if (currentTutorialNumber5 == 34)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTableSetScene();
				}
				// Under tutorial schema type 2, at most one of steps 283 to 286 is shown. It is
				// the first one whose previous step is completed and which is not completed
				// itself, with step 1122 coming before 283.
				if (SCUtilities.IsTutorialSchemaType2())
				{
					if (SCTutorialManager.Instance().IsTutorialStepCompleted(1122u) && !SCTutorialManager.Instance().IsTutorialStepCompleted(283u))
					{
						SCTutorialManager.Instance().ShowTutorialStep(283u);
					}
					else if (SCTutorialManager.Instance().IsTutorialStepCompleted(283u) && !SCTutorialManager.Instance().IsTutorialStepCompleted(284u))
					{
						SCTutorialManager.Instance().ShowTutorialStep(284u);
					}
					else if (SCTutorialManager.Instance().IsTutorialStepCompleted(284u) && !SCTutorialManager.Instance().IsTutorialStepCompleted(285u))
					{
						SCTutorialManager.Instance().ShowTutorialStep(285u);
					}
					else if (SCTutorialManager.Instance().IsTutorialStepCompleted(285u) && !SCTutorialManager.Instance().IsTutorialStepCompleted(286u))
					{
						SCTutorialManager.Instance().ShowTutorialStep(286u);
					}
				}
				break;
			}
			case 4:
			{
				SCTutorialManager.Instance().ShowTutorialStep(60u);
				uint currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if (currentTutorialNumber == 39)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if (currentTutorialNumber == 171 && SCOrderManager.Instance.AlreadyOrderedCount(7001u, false) > 0)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				if (currentTutorialNumber == 45)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if (currentTutorialNumber == 46)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				// The ingredient count is read once and is used for both the tutorial 53 check and
				// the tutorial 54 check below.
				int availableIngredientCountForIngredient = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(4003u);
				currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if (currentTutorialNumber == 53 && availableIngredientCountForIngredient >= 0)
				{
					List<SCGameObject> gameObjectsOfEntitySubType = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1u, false);
					// tutNum53Counter is a field, so the farm items with no sub-objects counted
					// here are added to its value from earlier calls. The step completes only when
					// the counter equals exactly 3.
					foreach (SCGameObject item in gameObjectsOfEntitySubType)
					{
						if (item.GetSubObjects().Count == 0)
						{
							tutNum53Counter++;
						}
					}
					if (tutNum53Counter == 3)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
				}
				currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				// Tutorial 54 completes once at least 6 of ingredient 4003 are available.
				if (currentTutorialNumber == 54 && availableIngredientCountForIngredient >= 6)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				break;
			}
			case 5:
			{
				uint currentTutorialNumber2 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				// For these tutorial numbers the chef circle scene is opened first. For 9201 and
				// 9202, button action 10034 is also sent, but only if the dialog scene exists and
				// is active.
				if (currentTutorialNumber2 == 91 || currentTutorialNumber2 == 90 || currentTutorialNumber2 == 92)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(1, 0);
				}
				else if (currentTutorialNumber2 == 9201 || currentTutorialNumber2 == 9202)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(1, 0);
					ChefCircleScene dialogScene = SceneHandler.Instance().GetDialogScene<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
					if (dialogScene != null && dialogScene.gameObject.activeSelf)
					{
						dialogScene.HandleButtonAction(10034);
					}
				}
				SCTutorialManager.Instance().ShowTutorialStep(93u);
				currentTutorialNumber2 = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				// If the tutorial is at 90 or 89 after step 93 is shown, the chef circle is opened
				// again after a one-second delay, through OpenChefCircleForTutorials on this
				// object.
				if (currentTutorialNumber2 == 90 || currentTutorialNumber2 == 89)
				{
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(OpenChefCircleForTutorials, this, 1f);
				}
				break;
			}
			case 9:
				// Step 130 is shown only when the game is not in local save, the server is
				// reachable, and 130 is not already the current step.
				if (!SCGameTimeManager.Instance().IsInLocalSave() && SCNetworkInterface.Instance().IsServerReachable() && SCTutorialManager.Instance().GetCurrentTutorialNumber() != 130)
				{
					SCTutorialManager.Instance().ShowTutorialStep(130u);
				}
				break;
			case 10:
				// Level 10 starts step 117 only when no tutorial is current, meaning the tutorial
				// number is 0.
				if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 0)
				{
					SCTutorialManager.Instance().ShowTutorialStep(117u);
				}
				break;
			}
		}

		/// <summary>
		/// This is the delayed callback from level 5. It opens the chef circle scene and, if the
		/// dialog scene exists and is active, sends it button action 10034, as the 9201/9202 branch
		/// does.
		/// </summary>
		private void OpenChefCircleForTutorials()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(1, 0);
			ChefCircleScene dialogScene = SceneHandler.Instance().GetDialogScene<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
			if (dialogScene != null && dialogScene.gameObject.activeSelf)
			{
				dialogScene.HandleButtonAction(10034);
			}
		}
	}
}

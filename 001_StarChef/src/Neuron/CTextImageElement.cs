/*
 * Shows a text string for a CRenderElement in one of three modes: rendered into a sprite texture,
 * captured from stacked curved UI text to give a 3D depth look, or drawn directly by a TextMesh.
 * Awake hooks UpdateGameObejctComponentsBegin and UpdateGameObejctComponentsEnd onto the render
 * element, and those two callbacks do all the work. Begin builds or rebuilds the components for
 * the active mode and applies rotation, scale and color. End reapplies scale and, in TextMesh
 * mode, shrinks or wraps the text to the frame. Setters only store values and raise flags through
 * SetIsNeedToUpdate, so changes appear on the next callback pass.
 */
#region

using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using StarChef;

#endregion

namespace Neuron
{
	/// <summary>
	/// Needs a CRenderElement on the same object. It also runs in edit mode, so the Awake setup and
	/// the callbacks apply in the editor too.
	/// </summary>
	[ExecuteInEditMode]
	[RequireComponent(typeof(CRenderElement))]
	public class CTextImageElement : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake and fetched again by every SetIsNeedToUpdate call. All frame, scale,
		/// sorting layer, dirty and change-flag state is read from and written to this element.
		/// </summary>
		internal CRenderElement renderElement;

		/// <summary>
		/// Serialized by Unity. Awake never resets it, so a stored value survives loading until
		/// Init or SetText replaces it.
		/// </summary>
		[SerializeField]
		protected internal string mText = string.Empty;
		/// <summary>
		/// Lower bound for the shrink loops in AdjustFontSize and Resize3dText: a size is tried
		/// only while it is strictly above this value.
		/// </summary>
		protected int mMinimumFontSize;
		protected string mFontName = string.Empty;
		/// <summary>
		/// Colors here are CRect values with red, green, blue and alpha in origin.x, origin.y,
		/// size.width and size.height on a 0 to 255 scale. Awake starts this one at a random RGB
		/// with full alpha until SetFgColor is called.
		/// </summary>
		protected CRect mFgColor;
		/// <summary>
		/// Raised by SetIsNeedToUpdate. Only UpdateGameObejctComponentsEnd clears it, and only when
		/// a TextMesh exists. In the image and 3D modes it therefore stays set, and the narrower
		/// flags mShouldUpdateTexImage, mShouldResize3DText and mShouldUpdate3DText decide how much
		/// work repeats.
		/// </summary>
		protected bool mIsNeedToUpdateText;
		/// <summary>
		/// mFontSize is the size given to SetFontWithSize. mEffectiveFontSize starts at twice that
		/// and is used as is by the TextMesh, halved for the curved 3D text, and lowered by
		/// Resize3dText. Example: a size of 24 gives 48, and the curved text then gets 24.
		/// </summary>
		protected uint mFontSize;
		protected uint mEffectiveFontSize;
		protected TextAlignment mTextAlignment;
		protected bool mRequiresOutline;
		/// <summary>
		/// A value of 1 makes AdjustText fit a single line by shrinking the font; any other value
		/// wraps the text. It is also passed to the sprite renderer in texture mode.
		/// </summary>
		protected uint mNumberOfLines;
		protected CRect mShadowColor;
		protected CSize mShadowOffset;
		protected bool mShouldDisplay3DText;
		protected int m3DTextDepth;
		protected float m3DTextRadius;
		protected float m3DTextDeepShadowBlur;
		protected float m3DTextShadowBlur;
		protected CRect mDepthColor;
		protected CRect mOutlineColor;
		/// <summary>
		/// Per-layer step for the 3D text. Child layer i is offset by half of this multiplier times
		/// i + 1.
		/// </summary>
		protected CPoint mDepthMultiplier;
		protected CSize mDeepShadowOffset;
		protected CSize mTextShift;
		/// <summary>
		/// Shared by all instances and only ever incremented, so each element draws a distinct
		/// sprite name once and then keeps it.
		/// </summary>
		private static int SpritCount = 0;

		protected int m3DTextOutlineWidth;
		/// <summary>
		/// Selects sprite-texture mode. 3D mode takes precedence over it, and TextMesh mode is used
		/// when neither flag is set.
		/// </summary>
		protected bool mShouldDisplayAsTexImage;
		/// <summary>
		/// Raised when the text, font or mode changes, and cleared after the sprite is regenerated,
		/// so the texture render runs once per change.
		/// </summary>
		protected bool mShouldUpdateTexImage;
		/// <summary>
		/// Child object that holds the SpriteRenderer in texture mode. It is destroyed when the
		/// element falls back to TextMesh mode.
		/// </summary>
		protected GameObject mTextImageObject;
		protected string mSpriteName;
		protected bool mUseBoldFont;
		protected bool mUsePreMultShader;
		protected TextMesh mTextMesh;
		/// <summary>
		/// Root of the stacked curved text. It is parented under the CUI3DTextHelper object rather
		/// than this one, which is why OnDestroy removes it explicitly.
		/// </summary>
		protected GameObject m3dTextObj;

		/// <summary>
		/// The first flag lets Resize3dText run on the next 3D pass, and the second lets the sprite
		/// capture run. Each flag is cleared once its step has run.
		/// </summary>
		public bool mShouldResize3DText = true;
		public bool mShouldUpdate3DText = true;
		/// <summary>
		/// Added to the frame's x position by AdjustText for single-line text that is left or right
		/// aligned.
		/// </summary>
		public int mAdjustWidth = 0;
		public float mXOffset = 0.0f;

		/// <summary>
		/// Chooses whether AdjustText takes the left edge from the current frame or from the
		/// original frame.
		/// </summary>
		bool usesMFrame = false;

		#region Monobehavior events

		/// <summary>
		/// Gives every field its default and attaches the two render element callbacks; nothing
		/// else in the class drives updates. Texture mode starts on only when the SDK level is at
		/// least 19 and the device is not low-end.
		/// </summary>
		void Awake()
		{
			renderElement = GetComponent<CRenderElement>();
			mIsNeedToUpdateText = true;
			mFgColor = CGeometry.CRectMake(UnityEngine.Random.Range(1.0f, 255.0f), UnityEngine.Random.Range(1.0f, 255.0f), UnityEngine.Random.Range(1.0f, 255.0f), 255.0f);
			mFontName = "Arial";
			mFontSize = 48;
			mEffectiveFontSize = 48;
			mTextAlignment = TextAlignment.Center;
			mRequiresOutline = false;
			mNumberOfLines = 0;
			mMinimumFontSize = 10;
			mShadowColor = CGeometry.CRectZero;
			mShouldDisplay3DText = false;
			m3DTextDepth = 3;
			m3DTextRadius = 1000.0f;
			m3DTextDeepShadowBlur = 8.0f;
			m3DTextShadowBlur = 6.0f;
			mDepthColor = CGeometry.CRectMake(252, 170, 100, 255);
			mOutlineColor = CGeometry.CRectMake(255, 246, 166, 255);
			mDepthMultiplier = CGeometry.CPointMake(0.0f, 3.0f);
			mDeepShadowOffset = CGeometry.CSizeMake(0.0f, 5.0f);
			m3DTextOutlineWidth = 2;
			mTextShift = CGeometry.CSizeMake(0.0f, 0.0f);
			mAdjustWidth = 0;
			mXOffset = 0.0f;
			mShouldResize3DText = true;
			mShouldUpdate3DText = true;
			usesMFrame = false;
			mShouldDisplayAsTexImage = false;
			mUseBoldFont = false;
			mUsePreMultShader = false;
			if (StarChef.SCUtilities.GetSDKLevel() >= 19 && StarChef.SCUtilities.IsLowEndDevice() == false)
			{
				mShouldDisplayAsTexImage = true;
			}
			mShouldUpdateTexImage = true;
			mTextImageObject = null;
			// Marking the element dirty makes the first callback pass take the full rebuild path.
			renderElement.m_IsDirty = true;
			renderElement.SetName("CTextImageElement");
			renderElement.mElementType = ElementType.TextElement;
			renderElement.m_UpdateComponentBegin += UpdateGameObejctComponentsBegin;
			renderElement.m_UpdateComponentEnd += UpdateGameObejctComponentsEnd;
		}

		/// <summary>
		/// Disables the behaviour right after start, so Unity sends it no further per-frame
		/// messages. From then on the work comes only from the render element callbacks.
		/// </summary>
		public void Start()
		{
			enabled = false;
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Reads the shared element record through CRenderElement.Init first, then one
		/// length-prefixed string, so the stream must carry the text right after that record. An
		/// empty string leaves mText empty.
		/// </summary>
		public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.TextElement, bool shouldReadClass = true)
		{
			renderElement.Init(reader, inScene, ElementType.TextElement, shouldReadClass);

			mText = string.Empty;
			string text = reader.ReadString();
			if (text != string.Empty)
			{
				mText = text;
			}
		}

		#endregion

		#region Update game objects

		/// <summary>
		/// Runs before the render element updates its object. When the text needs updating, it
		/// picks one mode, removes the other modes' components and builds its own. Next, when the
		/// element is dirty or in image or 3D mode, it sets rotation and scale. Last, it applies a
		/// pending color change. The branch order makes 3D mode override texture mode, with
		/// TextMesh as the fallback.
		/// </summary>
		protected internal void UpdateGameObejctComponentsBegin()
		{
			if (mIsNeedToUpdateText)
			{
				if (mShouldDisplayAsTexImage && !mShouldDisplay3DText)
				{
					// Remove old 3D text
					if ((null != mTextMesh))
					{
						// Leaving TextMesh mode means the mesh components on this object are
						// removed at once, so only the child sprite remains to draw the text.
						DestroyImmediate(mTextMesh);
						mTextMesh = null;
						if (gameObject.GetComponent<MeshRenderer>() != null)
						{
							DestroyImmediate(gameObject.GetComponent<MeshRenderer>());
						}
						renderElement.mActiveRenderer = null;
					}

					// Make sure that we have old text to replace
					if (mText != null)
					{
						// Only update images if needed
						if (mShouldUpdateTexImage || renderElement.m_IsDirty)
						{
							// Make sure we don't have a mesh anymore
							if (gameObject.GetComponent<MeshFilter>() != null)
							{
								DestroyImmediate(gameObject.GetComponent<MeshFilter>());
							}
							if (gameObject.GetComponent<MeshRenderer>() != null)
							{
								DestroyImmediate(gameObject.GetComponent<MeshRenderer>());
							}

							// The texture is rendered at mFontSize, not at the doubled effective
							// size used by the other modes.
							int newFontSize = (int)mFontSize;

							// The child is created once and reused afterwards; it takes this
							// object's layer and sits at its origin.
							if (mTextImageObject == null)
							{
								mTextImageObject = new GameObject("TexImage");
								mTextImageObject.transform.SetParent(gameObject.transform);
								mTextImageObject.transform.localPosition = Vector3.zero;
								mTextImageObject.transform.rotation = Quaternion.identity;
								mTextImageObject.layer = gameObject.layer;
							}

							Sprite textImageSprite;

							string inFontNameToUse = mFontName;
							inFontNameToUse = StarChef.SCFontManager.mapInNameToFontname (mFontName);

							Rect dynamicTextFrame = new Rect(0, 0, renderElement.m_Frame.size.width, renderElement.m_Frame.size.height);
							Rect fgColor = new Rect(mFgColor.origin.x, mFgColor.origin.y, mFgColor.size.width, mFgColor.size.height);
							Rect shadowColor = new Rect(mShadowColor.origin.x, mShadowColor.origin.y, mShadowColor.size.width, mShadowColor.size.height);

							// The name is fixed after the first rebuild, so every later rebuild
							// fetches and refills the same sprite from the texture manager.
							if (string.IsNullOrEmpty(mSpriteName))
							{
								SpritCount++;
								mSpriteName = "TexImageSprite_" + SpritCount;
							}
							textImageSprite = CTextureManager.Instance().GetSpriteByName(mSpriteName);
							// Renders the text into the sprite using the mapped font, alignment,
							// frame size, line count, outline and colors. The sprite is passed by
							// reference, so the call can replace the local sprite.
							DynamicFontTextureBinding.FillSpriteForTextData(ref textImageSprite, mText, inFontNameToUse, mTextAlignment, newFontSize, dynamicTextFrame, (int)mNumberOfLines, mRequiresOutline, fgColor, shadowColor, mUseBoldFont);
							textImageSprite.name = mSpriteName;
							if (textImageSprite.texture != null)
							{
								textImageSprite.texture.name = mSpriteName;
							}
							// Add the sprite to the texture manager
							CTextureManager.Instance().AddSprite(textImageSprite);

							SpriteRenderer spriteRenderer = mTextImageObject.GetComponent<SpriteRenderer>();
							// The render element's active renderer is set only when the
							// SpriteRenderer is first added; later rebuilds just swap the sprite.
							if (spriteRenderer == null)
							{
								spriteRenderer = mTextImageObject.AddComponent<SpriteRenderer>();
								spriteRenderer.sprite = textImageSprite;
								renderElement.mActiveRenderer = spriteRenderer;
							}
							else
							{
								spriteRenderer.sprite = textImageSprite;
							}
							spriteRenderer.sortingLayerName = renderElement.m_SortingLayer;

							// Adjust the scale of the object containing the tex image, so that the text is the correct size in world space
							Vector2 imageNewScale = Vector2.one;
							Rect originalImageSize = spriteRenderer.sprite.rect;
							// Example: a frame 200 wide and a sprite 400 pixels wide at 100 pixels
							// per unit gives 4 units, so the scale is 200 / 4 = 50. The y scale
							// copies x to keep the aspect ratio.
							imageNewScale.x = renderElement.m_Frame.size.width / (originalImageSize.width / textImageSprite.pixelsPerUnit);
							imageNewScale.y = imageNewScale.x;
							mTextImageObject.transform.localScale = imageNewScale;

							// Apply actually correct shader for render order to be correct
							mShouldUpdateTexImage = false;
							// With mShouldUpdateTexImage now clear, no rebuild runs until the next
							// change or dirty mark. This flag asks the later block of this method
							// to swap the sprite's shader once.
							mUsePreMultShader = true;
						}
					}
				}
				// Attempt to do the 3D text by snapshotting a Unity UI Curved Path and attaching a render texture to the game object to use for shader effects and non swivel
				// We are now focused on text with depth, outline on top, and shadow rendered based on the shadow properties. Eventually can be more flexible to allow the user to turn depth and or shadow on/off
				else if (mShouldDisplay3DText)
				{
					// Unlike the immediate removal in texture mode, Destroy here takes effect at
					// the end of the frame.
					if ((null != mTextMesh))
					{
						Destroy(mTextMesh);
						mTextMesh = null;

						// NOTE: If renderElement already has a sprite renderer attached, this will cause it to fail
						if (gameObject.GetComponent<MeshRenderer>() != null)
						{
							Destroy(gameObject.GetComponent<MeshRenderer>());
						}
						renderElement.mActiveRenderer = null;
					}

					// Only do the 3D text logic on an element if it needs to resize: Hopefully reduces the amount of game objects created/destroyed and also garbage collection
					if (mShouldResize3DText)
					{
						// Resize3dText can change the value of m_EffectiveFontSize, so it needs to happen before CUICurvedText is setup
						Resize3dText();
						// Once cleared, this flag stays clear until SetFontWithSize or SetText
						// raises it again.
						mShouldResize3DText = false;
					}

					// The layer hierarchy is built only once, with as many children as
					// m3DTextDepth holds at that time. Later passes reactivate the existing root
					// instead.
					if (m3dTextObj == null)
					{
						m3dTextObj = new GameObject("depth_L");

						// Add component to the top text path, then attach name depth_0 and so forth to make it easy to see what we are looking at and/or adjust properties without needing to search for game objects through code
						m3dTextObj.AddComponent(typeof(CUICurvedText));
						m3dTextObj.AddComponent(typeof(Shadow));
						m3dTextObj.transform.SetParent(CUI3DTextHelper.Instance.GetGameObject().transform);
						m3dTextObj.transform.localScale = new Vector3(1, 1, 1);
						m3dTextObj.layer = StarChef.SCUtilities.LayerNameToLayerIndex("Default");

						// Easiest way to tell it to render on top of everything
						Canvas parentCanvas = m3dTextObj.AddComponent<Canvas>();
						parentCanvas.overrideSorting = true;
						parentCanvas.sortingLayerName = "Hud";
						parentCanvas.pixelPerfect = false;
						parentCanvas.referencePixelsPerUnit = 1.0f;

						// Set the order
						for (int i = 0; i < m3DTextDepth; ++i)
						{
							// Second iteration of CUICurvedText: Intended to be attached as children to the first set of CUICurvedText objects for layered outlines and shadows
							GameObject depth = new GameObject("depth_" + i);
							depth.AddComponent(typeof(CUICurvedText));
							depth.transform.SetParent(m3dTextObj.transform);
							depth.transform.localScale = new Vector3(1, 1, 1);
							depth.layer = StarChef.SCUtilities.LayerNameToLayerIndex("Default");

							// Last path gets the outline
							if (i + 1 == m3DTextDepth)
							{
								// Only the last child gets an Outline and the rest get a Shadow.
								// The copy loop below looks up exactly these components by the
								// same index test.
								depth.AddComponent(typeof(Outline));
							}
							else // Other paths just get shadow
							{
								depth.AddComponent(typeof(Shadow));
							}
						}
					}
					else
					{
						// On later passes, a SpriteRenderer found on the root gets an alpha of
						// 0.01 before the root is reactivated.
						if (mShouldDisplay3DText)
						{
							SpriteRenderer spriteRenderer = m3dTextObj.GetComponent<SpriteRenderer>();
							if (spriteRenderer != null)
							{
								spriteRenderer.color = new Color(255, 255, 255, 0.01f);
							}
						}
						m3dTextObj.SetActive(true);
					}

					// Attach the text value, color, and other properties to the top curved text path object
					CUICurvedText pathText = m3dTextObj.GetComponent<CUICurvedText>();
					if (mText != null)
					{
						pathText.text = mText;
					}
					// Example: an effective size of 48 gives curved text at 24. That value is also
					// the best-fit maximum, with 10 as the minimum.
					int newFontSize = (int)((float)mEffectiveFontSize / 2.0f);
					pathText.alignment = TextAnchor.MiddleCenter;
					// The root uses the depth color scaled to 0 to 1. Its own Shadow, set below,
					// is the deep drop shadow.
					pathText.color = new Color(mDepthColor.origin.x / 255.0f, mDepthColor.origin.y / 255.0f, mDepthColor.size.width / 255.0f, mDepthColor.size.height / 255.0f);
					pathText.fontSize = newFontSize;
					pathText.font = StarChef.SCFontManager.getFontByName(mFontName);
					pathText.radius = m3DTextRadius;
					pathText.size = new Vector3(renderElement.m_Frame.size.width, renderElement.m_Frame.size.height, 0.0f);
					pathText.textShift = new Vector3(mTextShift.width, mTextShift.height, 0);
					pathText.rectTransform.sizeDelta = new Vector2(renderElement.m_Frame.size.width, renderElement.m_Frame.size.height);
					pathText.horizontalOverflow = HorizontalWrapMode.Overflow;
					pathText.resizeTextForBestFit = true;
					pathText.resizeTextMaxSize = newFontSize;
					pathText.resizeTextMinSize = 10;

					// Flip object on TOP of the z value for first item
					float depthOffsetX = (mDepthMultiplier.x * m3DTextDepth) * 0.5f;
					// Example with the default multiplier (0, 3) and depth 3: depthOffsetY is 4.5,
					// so the root sits at (width / 2, (height + 4.5) / 2) in the helper's space.
					float depthOffsetY = (mDepthMultiplier.y * m3DTextDepth) * 0.5f;

					Vector3 positionAdjustments = new Vector3((renderElement.m_Frame.size.width + depthOffsetX) / 2.0f, (renderElement.m_Frame.size.height + depthOffsetY) / 2.0f, 0);
					m3dTextObj.transform.localPosition = positionAdjustments;
					m3dTextObj.transform.localScale = new Vector3(renderElement.m_ScaleValue.x, renderElement.m_ScaleValue.y, 1);

					// This is the drop shadow under the text, not sure if it looks great with stacked shadows so it gets special treatment
					Shadow shadow = m3dTextObj.GetComponent<Shadow>();
					// The shadow alpha is the shadow color's alpha scaled by blur / 10. With alpha
					// 255 and the default blur of 6 that gives 0.6, and the offset is half the
					// deep shadow offset.
					shadow.effectColor = new Color(mShadowColor.origin.x / 255.0f, mShadowColor.origin.y / 255.0f, mShadowColor.size.width / 255.0f, (mShadowColor.size.height / 255.0f) * (m3DTextShadowBlur / 10.0f));
					shadow.effectDistance = new Vector2((mDeepShadowOffset.width) * 0.5f, (mDeepShadowOffset.height) * 0.5f);

					// Each child copies the root's text settings. With the multiplier (0, 3),
					// children 0, 1 and 2 sit at y 1.5, 3 and 4.5.
					for (int i = 0; i < m3dTextObj.transform.childCount; ++i)
					{
						CUICurvedText pathChildText = m3dTextObj.transform.GetChild(i).GetComponent<CUICurvedText>();

						// Copy settings
						pathChildText.alignment = pathText.alignment;
						pathChildText.fontSize = pathText.fontSize;
						pathChildText.font = pathText.font;
						pathChildText.radius = pathText.radius;
						pathChildText.text = pathText.text;
						pathChildText.size = new Vector3(renderElement.m_Frame.size.width, renderElement.m_Frame.size.height, 0.0f);
						pathChildText.textShift = new Vector3(mTextShift.width, mTextShift.height, 0);
						pathChildText.rectTransform.sizeDelta = new Vector2(renderElement.m_Frame.size.width, renderElement.m_Frame.size.height);
						pathChildText.horizontalOverflow = HorizontalWrapMode.Overflow;
						pathChildText.resizeTextForBestFit = true;
						pathChildText.resizeTextMaxSize = newFontSize;
						pathChildText.resizeTextMinSize = 10;
						pathChildText.transform.localPosition = new Vector3(mDepthMultiplier.x * (i + 1) * 0.5f, mDepthMultiplier.y * (i + 1) * 0.5f, 0.0f);

						// Hack to make sure the mesh refreshes
						pathChildText.tag = pathChildText.tag;

						// Last object is the outline
						if (i + 1 == m3DTextDepth)
						{
							//Override on default color
							if (mFgColor.origin.x == 255f && mFgColor.origin.y == 221f && mFgColor.size.width == 77f)
							{
								// When the foreground RGB is (255, 221, 77), whatever its alpha,
								// the top layer uses this fixed color at full alpha; any other
								// color is used as given, scaled to 0 to 1.
								pathChildText.color = new Color(1.0f, 0.80784315f, 0.0f, 1);
							}
							else
							{
								pathChildText.color = new Color(mFgColor.origin.x / 255.0f, mFgColor.origin.y / 255.0f, mFgColor.size.width / 255.0f, mFgColor.size.height / 255.0f);
							}

							Outline outlineComp = pathChildText.GetComponent<Outline>();
							outlineComp.effectColor = new Color(mOutlineColor.origin.x / 255.0f, mOutlineColor.origin.y / 255.0f, mOutlineColor.size.width / 255.0f, mOutlineColor.size.height / 255.0f);
							// Example: the default outline width of 2 gives an effect distance of
							// (1, 1).
							outlineComp.effectDistance = new Vector2((float)m3DTextOutlineWidth * 0.5f, (float)m3DTextOutlineWidth * 0.5f);
						}
						// All other objects are shadowed (including the object behind the outline)
						else
						{
							// Layers behind the top one use the depth color and a Shadow at half
							// the normal shadow offset, with the same blur-scaled alpha as the
							// root.
							pathChildText.color = new Color(mDepthColor.origin.x / 255.0f, mDepthColor.origin.y / 255.0f, mDepthColor.size.width / 255.0f, mDepthColor.size.height / 255.0f);
							Shadow childObjShadow = pathChildText.GetComponent<Shadow>();
							childObjShadow.effectColor = new Color(mShadowColor.origin.x / 255.0f, mShadowColor.origin.y / 255.0f, mShadowColor.size.width / 255.0f, (mShadowColor.size.height / 255.0f) * (m3DTextShadowBlur * 0.1f));
							childObjShadow.effectDistance = new Vector2((mShadowOffset.width) * 0.5f, (mShadowOffset.height) * 0.5f);
						}
					}

					// Remove mesh renderer and filter if they are on the game object (needed to switch back and forth between 3dText and ortho camera text)
					if (gameObject.GetComponent<MeshRenderer>() != null)
					{
						// When a MeshRenderer is still present, it is only scheduled for removal
						// and the branch that adds a SpriteRenderer is skipped. The capture below
						// can then only happen on a later pass, with mShouldUpdate3DText still
						// set.
						Destroy(gameObject.GetComponent<MeshRenderer>());
					}
					else
					{
						SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
						if (spriteRenderer == null)
						{
							spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
						}

						renderElement.SetName("3dText");
					}

					// Recreate the 3d text as an image on the current game object: Larger UI size total when all settings are put together, but saves as a single render mesh in game
					SpriteRenderer uiRender = gameObject.GetComponent<SpriteRenderer>();
					if (uiRender != null && mShouldUpdate3DText == true)
					{
						// Get a new file name each time we want to update the text: Ideally will reduce clearCache weirdness where it reuses a texture
						string textFileName = "3dText_" + (int)(UnityEngine.Random.value * 100000);

						// The capture name carries a fresh random number each time. The helper
						// receives this object's SpriteRenderer, the layer root, a frame-sized
						// rectangle and that name.
						Rect ChildTextFrame = new Rect(0, 0, renderElement.m_Frame.size.width, renderElement.m_Frame.size.height);
						CUI3DTextHelper.Instance.CaptureImageFor3DText(uiRender, m3dTextObj, ChildTextFrame, textFileName);
						// Need to handle layers again
						uiRender.sortingLayerName = renderElement.m_SortingLayer;
						renderElement.mActiveRenderer = uiRender;

						// Need to store the layer in the render element or this fails
						uiRender.sortingLayerName = renderElement.m_SortingLayer;
						// Clearing this flag limits the capture to once per SetIsNeedToUpdate
						// call.
						mShouldUpdate3DText = false;
					}
				}
				else
				{
					// Store the text mesh component if we have one
					mTextMesh = gameObject.GetComponent<TextMesh>();
					// TextMesh fallback: an existing TextMesh is reused. Otherwise any
					// MeshRenderer is removed first, a new TextMesh is added, and the renderer
					// then found on the object is registered with the element's sorting layer.
					if ((null == mTextMesh))
					{
						if (gameObject.GetComponent<MeshRenderer>() != null)
						{
							DestroyImmediate(gameObject.GetComponent<MeshRenderer>());
						}

						// No text mesh yet, so clear out the MeshRenderer so TextMesh can setup it's own MeshRenderer
						renderElement.mActiveRenderer = null;

						// Add a text mesh
						mTextMesh = gameObject.AddComponent<TextMesh>();
						mTextMesh.anchor = TextAnchor.MiddleCenter;
						mTextMesh.characterSize = 4.0f;

						renderElement.mActiveRenderer = gameObject.GetComponent<Renderer>();
						renderElement.mActiveRenderer.sortingLayerName = renderElement.m_SortingLayer;
					}

					// Make sure to destroy any texture image elements, since we are switching to 3d
					if (mTextImageObject != null)
					{
						DestroyImmediate(mTextImageObject);
						mTextImageObject = null;
					}
				}

				// Only TextMesh mode reaches this block with a mesh, because the other two
				// branches null mTextMesh.
				if ((null != mTextMesh))
				{
					// Set the properties on the text mesh
					if (mText != null)
					{
						mTextMesh.text = mText;
					}
					// Alignment is forced to center here; End restores mTextAlignment after
					// fitting or wrapping.
					mTextMesh.alignment = TextAlignment.Center;
					mTextMesh.color = new Color(mFgColor.origin.x / 255.0f, mFgColor.origin.y / 255.0f, mFgColor.size.width / 255.0f, mFgColor.size.height / 255.0f);
					mTextMesh.fontSize = (int)mEffectiveFontSize;
					mTextMesh.font = StarChef.SCFontManager.getFontByName(mFontName);

					if (mTextMesh.GetComponent<Renderer>() != null)
					{
						// The font's material is shared onto the renderer so the glyph texture
						// matches the assigned font.
						mTextMesh.GetComponent<Renderer>().sharedMaterial = mTextMesh.font.material;
					}
				}
			}

			// In image and 3D modes this transform work runs on every pass; in TextMesh mode it
			// runs only while the element is dirty.
			if (renderElement.m_IsDirty || mShouldDisplay3DText || mShouldDisplayAsTexImage)
			{
				if (mShouldDisplay3DText || mShouldDisplayAsTexImage)
				{
					// Normalize all values in the rotation, skew, and flip computations so sprite renderer worksin 3d text cases
					if (Mathf.Abs(renderElement.m_ScaleValue.x - renderElement.m_ScaleValue.y) > 0.01f)
					{
						// Scales that differ by more than 0.01 get a fixed tilted pose chosen by
						// the skew sign and a scale of 1.2. The pending Scale and Skew flags are
						// then cleared so they are not applied over it, and the resulting world
						// scale is stored as the final scale.
						if (renderElement.m_SkewValue.x >= 0)
						{
							gameObject.transform.rotation = Quaternion.Euler(337, 310, 22.7f);
							gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
						}
						else
						{
							gameObject.transform.rotation = Quaternion.Euler(22, 310.0f, 338);
							gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
						}

						// Force the element to not react to a 3D object's updated scale
						if ((renderElement.mAnyChanges & Changes.Scale) == Changes.Scale || (renderElement.mAnyChanges & Changes.Skew) == Changes.Skew)
						{
							renderElement.mAnyChanges = (renderElement.mAnyChanges & ~Changes.Scale);
							renderElement.mAnyChanges = (renderElement.mAnyChanges & ~Changes.Skew);
						}

						Vector3 objScale = gameObject.transform.lossyScale;
						renderElement.m_FinalScaleValue = CGeometry.CPointMake(objScale.x, objScale.y);
					}
					else
					{
						// Here the rotation comes from skew and scale, and 57.29578 converts
						// radians to degrees. Example: a skew y of -1 and a scale x of 1 give
						// atan2(1, 1), which is 45 degrees about z. A negative y scale adds a half
						// turn about the up axis.
						float newRotation = 57.29578f * Mathf.Atan2(-renderElement.m_SkewValue.y, renderElement.m_ScaleValue.x);
						float newYRotation = 0.0f;
						// Make sure to update the vertical flip as well
						if (renderElement.m_ScaleValue.y < 0)
						{
							newYRotation = 180.0f;
						}
						gameObject.transform.rotation = Quaternion.AngleAxis(newRotation, Vector3.forward) * Quaternion.AngleAxis(newYRotation, Vector3.up);
						gameObject.transform.localScale = new Vector3(renderElement.m_ScaleValue.x, renderElement.m_ScaleValue.y, 1);
					}
				}
				else if (Camera.main != null)
				{
					// TextMesh mode points the object's forward axis back along the main camera's
					// view, with up set to the camera's down. It is skipped when there is no main
					// camera.
					gameObject.transform.LookAt(gameObject.transform.position + Camera.main.transform.rotation * Vector3.back, Camera.main.transform.rotation * Vector3.down);
				}

				// Turn off shadow casting and receiving on the renderer
				Renderer myRend = gameObject.GetComponent<Renderer>();
				// Whichever renderer this object currently has neither casts nor receives shadows.
				if ((null != myRend))
				{
					myRend.shadowCastingMode = ShadowCastingMode.Off;
					myRend.receiveShadows = false;
				}

				// Use premult shader on image text for 3d rendering to use correct transparency on overlays
				if (mUsePreMultShader == true)
				{
					// The flag is used up once per texture rebuild: the child sprite's material
					// gets the Sprites/PreMult shader.
					mUsePreMultShader = false;
					if (mTextImageObject != null)
					{
						SpriteRenderer spriteRenderImage = mTextImageObject.GetComponent<SpriteRenderer>();
						if (spriteRenderImage != null)
						{
							Shader targetShader = Shader.Find("Sprites/PreMult");
							spriteRenderImage.material.shader = targetShader;
						}
					}
				}
			}

			// On a color change, TextMesh mode uses the foreground color with its alpha scaled by
			// the element alpha. Texture mode multiplies all four channels of the element color by
			// the alpha, and 3D mode scales only the alpha. The Color flag is cleared only in the
			// last two modes, and in texture mode only once the image object exists.
			if ((renderElement.mAnyChanges & Changes.Color) == Changes.Color)
			{
				if ((null != mTextMesh))
				{
					mTextMesh.color = new Color(mFgColor.origin.x / 255.0f, mFgColor.origin.y / 255.0f, mFgColor.size.width / 255.0f, (mFgColor.size.height / 255.0f) * renderElement.m_Alpha);
				}
				else if (mShouldDisplayAsTexImage && !mShouldDisplay3DText)
				{
					if (mTextImageObject != null)
					{
						SpriteRenderer spriteRenderer = mTextImageObject.GetComponent<SpriteRenderer>();
						if (spriteRenderer != null)
						{
							// Example: the element color (1, 0.5, 0, 1) at alpha 0.5 becomes (0.5,
							// 0.25, 0, 0.5).
							Color targetColor = new Color(renderElement.m_Color.origin.x * renderElement.m_Alpha, renderElement.m_Color.origin.y * renderElement.m_Alpha, renderElement.m_Color.size.width * renderElement.m_Alpha, renderElement.m_Color.size.height * renderElement.m_Alpha);
							spriteRenderer.color = targetColor;
						}
						renderElement.mAnyChanges &= ~Changes.Color;
					}
				}
				else if (mShouldDisplay3DText)
				{
					// NOTE: Currently no alpha support since render to texture is used
					SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
					if (spriteRenderer != null)
					{
						Color targetColor = new Color(renderElement.m_Color.origin.x, renderElement.m_Color.origin.y, renderElement.m_Color.size.width, renderElement.m_Color.size.height * renderElement.m_Alpha);
						spriteRenderer.color = targetColor;
					}
					renderElement.mAnyChanges &= ~Changes.Color;
				}
			}
		}

		/// <summary>
		/// Runs after the render element update. In TextMesh mode it clears mIsNeedToUpdateText,
		/// fits or wraps the text, then restores the alignment that Begin forced to center.
		/// </summary>
		protected internal void UpdateGameObejctComponentsEnd()
		{
			if (mShouldDisplay3DText || mShouldDisplayAsTexImage)
			{
				// A pending Scale change resets localScale to the element scale. In the tilted
				// case Begin has already cleared this flag, so the 1.2 scale survives.
				if ((renderElement.mAnyChanges & Changes.Scale) == Changes.Scale)
				{
					gameObject.transform.localScale = new Vector3(renderElement.m_ScaleValue.x, renderElement.m_ScaleValue.y, 1);
				}
			}

			if (mIsNeedToUpdateText)
			{
				if ((null != mTextMesh))
				{
					mIsNeedToUpdateText = false;
					AdjustText();
					mTextMesh.alignment = mTextAlignment;
				}
			}
		}

		// Need to delete the scene or if you reboot the game, the 3d text objects wont exist
		public void OnDestroy()
		{
			if (m3dTextObj != null)
			{
				Destroy(m3dTextObj);
				m3dTextObj = null;
			}
			// Need to release the dynamic sprite on unload or it will leak
			if (gameObject != null)
			{
				SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
				if (spriteRenderer != null)
				{
					if (spriteRenderer.sprite != null)
					{
						// In 3D mode, the sprite on this object is destroyed together with its
						// renderer.
						Destroy(spriteRenderer.sprite);
					}
					Destroy(spriteRenderer);
				}
			}

			// The sprite registered under mSpriteName in texture mode is released from the texture
			// manager.
			CTextureManager.Instance().UnloadSpriteByName(mSpriteName);

			// Cancels any tweens on this object, including a pending Flip3DTextSprite call.
			LeanTween.cancel(gameObject);
		}

		#endregion

		#region Setter/Getters

		public CRect GetFgColor()
		{
			return mFgColor;
		}

		public void SetFgColor(CRect inFgColor)
		{
			mFgColor = inFgColor;
			SetIsNeedToUpdate();
		}

		/// <summary>
		/// Common refresh request used by the setters. It raises the text and 3D capture flags,
		/// marks a Scale change so End reapplies scale in image and 3D modes, and marks the element
		/// dirty. Fetching the CRenderElement again lets setters work even when Awake has not run
		/// yet.
		/// </summary>
		public void SetIsNeedToUpdate()
		{
			mIsNeedToUpdateText = true;
			mShouldUpdate3DText = true;
			renderElement = GetComponent<CRenderElement>();
			renderElement.mAnyChanges |= Changes.Scale;
			renderElement.SetIsDirty(true);
		}

		/// <summary>
		/// Besides the common refresh, this setter also requests a texture rebuild and a 3D resize.
		/// Example: a size of 30 stores an effective size of 60.
		/// </summary>
		public void SetFontWithSize(string inFontName, uint inSize, bool requiresOutline = true)
		{
			mFontName = inFontName;
			mFontSize = inSize;
			mEffectiveFontSize = mFontSize * 2;
			mRequiresOutline = requiresOutline;
			SetIsNeedToUpdate();
			mShouldResize3DText = true;
			mShouldUpdateTexImage = true;
		}

		public string GetFontName()
		{
			return mFontName;
		}

		public uint GetFontSize()
		{
			return mFontSize;
		}

		public void SetTextAlignment(TextAlignment inTextAlignment)
		{
			mTextAlignment = inTextAlignment;
			SetIsNeedToUpdate();
		}

		public TextAlignment GetTextAlignment()
		{
			return mTextAlignment;
		}

		public void SetText(string text)
		{
			// An unchanged string triggers no rebuild. A null argument is stored as an empty
			// string, so later comparisons and wrapping always have a string.
			if (mText.CompareTo(text) != 0)
			{
				mText = text ?? string.Empty;
				SetIsNeedToUpdate();
				mShouldUpdateTexImage = true;
				mShouldResize3DText = true;
			}
		}

		public string GetText()
		{
			return mText;
		}

		public void SetNumberOfLines(uint inVal)
		{
			mNumberOfLines = inVal;
			SetIsNeedToUpdate();
		}

		#endregion

		#region Text wrapping

		/// <summary>
		/// Splits one word that is too wide for the original frame into lines, measuring with the
		/// TextMesh itself, and puts the mesh text back afterwards. Each line grows a prefix from
		/// two characters until it overflows, then steps back one character. Example: if three
		/// characters fit, "ABCDEFG" becomes "ABC", "DEF" and "G" joined by newlines. A word that
		/// fits is returned unchanged.
		/// </summary>
		private string BreakPartIfNeeded(string part)
		{
			var text = mTextMesh.text;
			mTextMesh.text = part;
			float tWidth = mTextMesh.GetComponent<Renderer>().bounds.size.x;
			tWidth /= renderElement.m_FinalScaleValue.x;
			if (tWidth > renderElement.m_OriginalFrame.size.width)
			{
				var word = part;
				part = string.Empty;
				while (true)
				{
					var len = 2;

					for (; len <= word.Length; ++len)
					{
						mTextMesh.text = word.Substring(0, len);
						tWidth = mTextMesh.GetComponent<Renderer>().bounds.size.x;
						if (tWidth > renderElement.m_OriginalFrame.size.width)
						{
							--len;
							break;
						}
					}

					// This is reached when the whole remainder fits, or when only one character is
					// left so the loop never ran.
					if (len >= word.Length)
					{
						part += word;
						break;
					}

					part = part + word.Substring(0, len) + System.Environment.NewLine;
					word = word.Substring(len);
				}

				part = part.TrimEnd();
			}
			mTextMesh.text = text;
			return part;
		}

		/// <summary>
		/// Wrapping for languages without word delimiters. Characters are appended one at a time,
		/// and when the widest line passes the original frame width, the text is rebuilt as the
		/// previous result plus a newline and the new character. Local scale is set to one while
		/// measuring and restored afterwards.
		/// </summary>
		private void WrapTextNoDelimiter()
		{
			if ((null != mTextMesh))
			{
				Vector3 originalScale = mTextMesh.transform.localScale;
				mTextMesh.transform.localScale = Vector3.one;
				string working = string.Empty;
				string originalString = mText;
				mTextMesh.text = string.Empty;

				char[] characters = originalString.ToCharArray();

				for (int i = 0; i < characters.Length; ++i)
				{
					string part = BreakPartIfNeeded(characters[i].ToString());
					mTextMesh.text += part;
					float tWidth = mTextMesh.GetComponent<Renderer>().bounds.size.x;
					tWidth /= renderElement.m_FinalScaleValue.x;

					if (tWidth > renderElement.m_OriginalFrame.size.width)
					{
						mTextMesh.text = working.TrimEnd() + System.Environment.NewLine + part;
					}
					working = mTextMesh.text;
				}

				mTextMesh.transform.localScale = originalScale;
			}
		}

		/// <summary>
		/// Same scheme as the character version, but on space-separated words; each word is first
		/// broken by BreakPartIfNeeded and then followed by a space. Example: with room for "one
		/// two", the text "one two three" ends up as "one two" and "three " on two lines.
		/// </summary>
		private void WrapText()
		{
			if ((null != mTextMesh))
			{
				Vector3 originalScale = mTextMesh.transform.localScale;
				mTextMesh.transform.localScale = Vector3.one;
				string working = string.Empty;
				string originalString = mText;
				mTextMesh.text = string.Empty;
				string[] words = originalString.Split(' ');

				for (int i = 0; i < words.Length; ++i)
				{
					string part = words[i];
					part = BreakPartIfNeeded(part);
					mTextMesh.text += part + " ";
					float tWidth = mTextMesh.GetComponent<Renderer>().bounds.size.x;
					tWidth /= renderElement.m_FinalScaleValue.x;

					if (tWidth > renderElement.m_OriginalFrame.size.width)
					{
						mTextMesh.text = working.TrimEnd() + System.Environment.NewLine + part + " ";
					}
					working = mTextMesh.text;
				}

				mTextMesh.transform.localScale = originalScale;
			}
		}

		/// <summary>
		/// Steps the font down by 2 from the effective size while the text is wider than the
		/// original frame, stopping above mMinimumFontSize. Each check reads the bounds left by the
		/// previous step, so the first pass only confirms the current size. Example: starting from
		/// 48 with a minimum of 10, the sizes tried are 48, 46 and so on down to 12.
		/// </summary>
		private void AdjustFontSize()
		{
			if ((null != mTextMesh))
			{
				for (uint currentFontSize = mEffectiveFontSize; currentFontSize > mMinimumFontSize; currentFontSize -= 2)
				{
					float tWidth = mTextMesh.GetComponent<Renderer>().bounds.size.x;
					tWidth /= renderElement.m_FinalScaleValue.x;
					if (tWidth > renderElement.m_OriginalFrame.size.width)
					{
						mTextMesh.fontSize = (int)currentFontSize;
					}
					else
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Single-line text is shrunk to fit. Then, for right or left alignment, the frame is set
		/// to the measured width and the element is updated; centered text keeps its frame. Any
		/// other line count wraps the text, per character for no-delimiter languages and per word
		/// otherwise.
		/// </summary>
		private void AdjustText()
		{
			if (mNumberOfLines == 1)
			{
				AdjustFontSize();
				float newWidth = mTextMesh.GetComponent<Renderer>().bounds.size.x;
				newWidth /= renderElement.m_FinalScaleValue.x;

				float left = 0.0f;
				float mLeft = 0.0f;
				if (usesMFrame)
				{
					mLeft = renderElement.m_Frame.origin.x;
				}
				else
				{
					mLeft = renderElement.m_OriginalFrame.origin.x;
				}
				if (mTextAlignment == TextAlignment.Right)
				{
					// Right alignment moves the left edge so the text ends at the original right
					// edge. Example: original width 200, measured width 150, left edge 10 and no
					// adjustment give x 60 and width 150.
					left = renderElement.m_OriginalFrame.size.width - newWidth;
					renderElement.SetFrame(CGeometry.CRectMake(mLeft + left + mAdjustWidth, renderElement.m_Frame.origin.y, newWidth, renderElement.m_Frame.size.height));
					CRenderElement.UpdateElement(renderElement);
				}
				else if (mTextAlignment == TextAlignment.Left)

				{
					renderElement.SetFrame(CGeometry.CRectMake(mLeft + left + mAdjustWidth, renderElement.m_Frame.origin.y, newWidth, renderElement.m_Frame.size.height));
					CRenderElement.UpdateElement(renderElement);
				}
			}
			else if (StarChef.CLocalizationManager.Instance().isNoDelimiterLanguage())
			{
				WrapTextNoDelimiter();
			}
			else
			{
				WrapText();
			}
		}

		public CRect GetShadowColor()
		{
			return mShadowColor;
		}

		public CSize GetShadowOffset()
		{
			return mShadowOffset;
		}

		public void SetShadowColor(CRect inRec)
		{
			mShadowColor = inRec;
			SetIsNeedToUpdate();
		}

		public void SetShadowOffset(CSize inSize)
		{
			mShadowOffset = inSize;
			SetIsNeedToUpdate();
		}

		public bool ShouldDisplay3DText()
		{
			return mShouldDisplay3DText;
		}

		public bool ShouldDisplayAsTexImage()
		{
			return mShouldDisplayAsTexImage;
		}

		public int Get3DTextDepth()
		{
			return m3DTextDepth;
		}

		public float Get3DTextRadius()
		{
			return m3DTextRadius;
		}

		public float Get3DTextDeepShadowBlur()
		{
			return m3DTextDeepShadowBlur;
		}

		public float Get3DTextShadowBlur()
		{
			return m3DTextShadowBlur;
		}

		public CRect GetDepthColor()
		{
			return mDepthColor;
		}

		public CRect GetOutlineColor()
		{
			return mOutlineColor;
		}

		public CPoint GetDepthMultiplier()
		{
			return mDepthMultiplier;
		}

		public CSize GetDeepShadowOffset()
		{
			return mDeepShadowOffset;
		}

		public int Get3DTextOutlineWidth()
		{
			return m3DTextOutlineWidth;
		}

		public CSize GetTextShift()
		{
			return mTextShift;
		}

		public void SetShouldDisplay3DText(bool inVal)
		{
			mShouldDisplay3DText = inVal;
			SetIsNeedToUpdate();
		}

		public void SetShouldDisplayAsTexImage(bool inVal)
		{
			if (StarChef.SCUtilities.GetSDKLevel() >= 19)
			{
				mShouldDisplayAsTexImage = inVal;
				mShouldUpdateTexImage = true;
			}
			SetIsNeedToUpdate();
		}

		public void SetShouldUpdateTexImage(bool inVal)
		{
			mShouldUpdateTexImage = inVal;
		}

		public void SetUseBoldFont(bool inUseBold)
		{
			mUseBoldFont = inUseBold;
			SetIsNeedToUpdate();
		}

		public void Set3DTextDepth(int inVal)
		{
			m3DTextDepth = inVal;
			SetIsNeedToUpdate();
		}

		public void Set3DTextRadius(float inRadius)
		{
			m3DTextRadius = inRadius;
			SetIsNeedToUpdate();
		}

		public void Set3DTextDeepShadowBlur(float inBlurVal)
		{
			m3DTextDeepShadowBlur = inBlurVal;
			SetIsNeedToUpdate();
		}

		public void Set3DTextShadowBlur(float inBlurVal)
		{
			m3DTextShadowBlur = inBlurVal;
			SetIsNeedToUpdate();
		}

		public void SetDepthColor(CRect inRec)
		{
			mDepthColor = inRec;
			SetIsNeedToUpdate();
		}

		public void SetOutlineColor(CRect inRec)
		{
			mOutlineColor = inRec;
			SetIsNeedToUpdate();
		}

		public void SetDepthMultiplier(CPoint inVal)
		{
			mDepthMultiplier = inVal;
			SetIsNeedToUpdate();
		}

		public void SetDeepShadowOffset(CSize inSize)
		{
			mDeepShadowOffset = inSize;
			SetIsNeedToUpdate();
		}

		public void Set3DTextOutlineWidth(int inVal)
		{
			m3DTextOutlineWidth = inVal;
			SetIsNeedToUpdate();
		}

		public void SetTextShift(CSize inSize)
		{
			mTextShift = inSize;
			SetIsNeedToUpdate();
		}

		#endregion
		public void setUsesMFrame(bool usesMFrame)
		{
			this.usesMFrame = usesMFrame;
		}

		/// <summary>
		/// Passes the current frame through CRenderElement.UpdateElement without changing it.
		/// </summary>
		public void SetFrameWidthToBound()
		{
			CRenderElement.UpdateElement(this.renderElement);
		}

		public void addMarginLeft(float value)
		{
			var frame = renderElement.GetFrame();
			frame.origin.x += value;
			renderElement.SetFrame(frame);
		}

		/// <summary>
		/// Lowers the frame's y origin by the given value.
		/// </summary>
		public void addMarginBottom(float value)
		{
			var frame = renderElement.GetFrame();
			frame.origin.y -= value;
			renderElement.SetFrame(frame);
		}

		/// <summary>
		/// Measures the text on the helper's shared TextMesh and lowers mEffectiveFontSize in steps
		/// of 2 until the text, plus the room taken by depth layers and curve, fits the original
		/// frame in both width and height. Begin calls it before setting up the curved text, which
		/// then uses half the result.
		/// </summary>
		void Resize3dText()
		{
			GameObject parentTextObj = CUI3DTextHelper.Instance.GetGameObject();
			TextMesh parentMesh = parentTextObj.GetComponent<TextMesh>();
			if (parentMesh != null)
			{
				if (mText != null)
				{
					parentMesh.text = mText;
				}

				// CUI3DTextHelper sizes TextMesh based on curveRadius
				float halfW = renderElement.m_Frame.size.width / 2.0f;
				float deltaY = 0.0f;
				if (halfW != 0.0f && m3DTextRadius != 0.0f)
				{
					// Half the frame width over the radius gives an angle in radians, and its
					// tangent times half the frame height gives the extra width. Example: width
					// 200, radius 1000 and height 50 give tan(0.1) × 25, about 2.5.
					float radians = halfW / m3DTextRadius;
					deltaY = Mathf.Tan(radians) * (renderElement.m_Frame.size.height / 2.0f);
				}

				// The depth layers add the multiplier times the depth, so the defaults (0, 3) with
				// depth 3 add 9 to the height.
				float extraWidth = ((mDepthMultiplier.x * m3DTextDepth) + deltaY);
				float extraHeight = ((mDepthMultiplier.y * m3DTextDepth));
				parentMesh.alignment = TextAlignment.Center;
				parentMesh.color = Color.white;
				parentMesh.characterSize = 5.0f;
				parentMesh.fontSize = (int)mEffectiveFontSize;
				parentMesh.font = StarChef.SCFontManager.getFontByName(mFontName);

				// As in AdjustFontSize, each check reads the bounds of the size set on the
				// previous step, divided by the final scale.
				for (uint currentFontSize = mEffectiveFontSize; currentFontSize > mMinimumFontSize; currentFontSize -= 2)
				{
					float newWidth = parentMesh.GetComponent<Renderer>().bounds.size.x + extraWidth;
					float newHeight = parentMesh.GetComponent<Renderer>().bounds.size.y + extraHeight;
					newWidth /= renderElement.m_FinalScaleValue.x;
					newHeight /= renderElement.m_FinalScaleValue.y;
					if (newWidth > renderElement.m_OriginalFrame.size.width || newHeight > renderElement.m_OriginalFrame.size.height)
					{
						parentMesh.fontSize = (int)currentFontSize;
					}
					else
					{
						break;
					}
				}
				int newFontSize = parentMesh.fontSize;
				mEffectiveFontSize = (uint)newFontSize;
			}
		}

		/// <summary>
		/// Sets the flip on this object's SpriteRenderer after a one-second delay; x and y are
		/// captured by the closure. Nothing happens if the object has no SpriteRenderer when the
		/// call fires.
		/// </summary>
		public void Flip3DTextSprite(bool x, bool y)
		{
			// Delay this because LeanTweenExternalShow breaks otherwise
			LeanTween.delayedCall(gameObject, 1.0f, () =>
				{
					SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
					if (spriteRenderer != null)
					{
						spriteRenderer.flipX = x;
						spriteRenderer.flipY = y;
					}
				});
		}
	}
}

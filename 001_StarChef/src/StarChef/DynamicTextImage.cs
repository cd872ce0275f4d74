/*
 * Renders the contents of a UI Text into a generated sprite and shows it on an Image on a child
 * object. The source Text is faded to alpha 0.01, so only the sprite is seen.
 * AddDynamicTextImageToText attaches a new child or reuses an existing one. Update re-renders when
 * a render is armed and the text differs from the last rendered string, passing font, alignment,
 * size, colors, shadow and bold to DynamicFontTextureBinding.FillSpriteForTextData. After a
 * render, later text changes are ignored until NeedsToUpdate re-arms it. The component owns each
 * generated sprite and destroys it when it is replaced or when the component is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
[ExecuteInEditMode]
[RequireComponent(typeof(Image))]
	public class DynamicTextImage : MonoBehaviour
	{
		public  Text                        m_SourceText    = null;
		
		private Sprite                      m_textSprite;
		private string                      m_sourceString;
		
		private bool                        _needsToUpdate  = true;
		private string                      _SpriteName     = string.Empty;
		private int                         mNumberOfLines  = 1;
		private bool                        mIsAutoFitText  = true;

		/// <summary>
		/// Reuses any DynamicTextImage already under the text, including inactive ones. In that
		/// case inNumLines is not applied, though inIsAutoFit always is. A new child takes the
		/// text's name and sizeDelta.
		/// </summary>
		public static DynamicTextImage AddDynamicTextImageToText(Text inSrcText,int inNumLines = 1,bool inIsAutoFit = true)
		{
			DynamicTextImage lImage = inSrcText.transform.GetComponentInChildren<DynamicTextImage>(true);
			if(lImage == null)
			{
				GameObject lDynImage = new GameObject(inSrcText.gameObject.name);
				RectTransform lImgTransform = lDynImage.AddComponent<RectTransform>();
			     inSrcText.gameObject.AddChild( lDynImage );
				lImage = lDynImage.AddComponent<DynamicTextImage>();
				lImgTransform.sizeDelta = inSrcText.GetComponent<RectTransform>().sizeDelta;
				lImage.SetSourceText(inSrcText,inNumLines);
			}
			lImage.mIsAutoFitText = inIsAutoFit;
			return lImage;
		}

		void Awake()
		{
			// The child is mirrored on the Y axis. Its Image stays disabled and ignores raycasts
			// until the first sprite is assigned.
			gameObject.transform.localScale = new Vector3(1.0f, -1.0f, 1.0f);
			Image img = gameObject.GetComponent<Image>();
			if (img == null)
			{
				img = gameObject.AddComponent<Image>();
			}
			img.enabled = false;
			img.raycastTarget = false;
		}
		void Start ()
		{
			_needsToUpdate = true;
			if (m_SourceText != null)
			{
				Color lColor = m_SourceText.color;
				lColor.a = 0.01f;
				m_SourceText.color = lColor;
			}
		}
		void OnDestroy()
		{
			if (m_textSprite)
			{
				Destroy(m_textSprite);
			}
		}
		void Update ()
		{
			// While a render is armed but the text is unchanged, nothing happens and the flag
			// stays set, so the check repeats every frame until the text changes.
			if ( _needsToUpdate && m_SourceText != null && m_sourceString != m_SourceText.text)
			{
				string _FontName = m_SourceText.font.name;
				_FontName = SCFontManager.mapInNameToFontname(_FontName);

				Color lColor = m_SourceText.color;
				lColor.a = 0.01f;
				m_SourceText.color = lColor;

				RectTransform lRect = m_SourceText.GetComponent<RectTransform>();
				Rect lRct = new Rect(0.0f, 0.0f, lRect.rect.width,lRect.rect.height);
				// Colors travel as 0–255 channels packed into Rect fields: x = r, y = g, width =
				// b, height = a. Text alpha is forced to 255 because the source Text itself has
				// just been faded. Without a Shadow component the shadow color stays all zero.
				Rect lTextColor = new Rect(lColor.r * 255.0f, lColor.g * 255.0f, lColor.b * 255.0f, 255.0f);
				Rect lShadowColor = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
				Shadow lShadow = m_SourceText.GetComponent<Shadow>();
				if (lShadow != null)
				{
					lShadowColor.x = lShadow.effectColor.r * 255.0f;
					lShadowColor.y = lShadow.effectColor.g * 255.0f;
					lShadowColor.width = lShadow.effectColor.b * 255.0f;
					lShadowColor.height = lShadow.effectColor.a * 255.0f;
				}
				// Each instance picks its name once from a shared counter, so every sprite of the
				// first instance is named TexImageSprite_1 and every sprite of the next is
				// TexImageSprite_2.
				if (string.IsNullOrEmpty(_SpriteName))
				{
					SpritCount++;
					_SpriteName = "TexImageSprite_" + SpritCount;
				}

				TextAnchor lAnchor = m_SourceText.alignment;
				TextAlignment lAlignment = TextAlignment.Left;
				// Any centre anchor maps to Center and any right anchor to Right. Every left
				// anchor falls through to Left.
				if (lAnchor == TextAnchor.LowerCenter || lAnchor == TextAnchor.MiddleCenter || lAnchor == TextAnchor.UpperCenter)
				{
					lAlignment = TextAlignment.Center;
				}
				else if (lAnchor == TextAnchor.LowerRight || lAnchor == TextAnchor.MiddleRight || lAnchor == TextAnchor.UpperRight)
				{
					lAlignment = TextAlignment.Right;
				}
				bool _Shadow    = ((lShadow != null) ? true : false);
				bool _Bold      = (m_SourceText.fontStyle == FontStyle.Bold);

				// The previous sprite is destroyed before rendering, so re-renders do not pile up
				// sprite objects.
				if (m_textSprite != null)
				{
					UnityEngine.Object.Destroy(m_textSprite);
				}
				m_textSprite = null;

				m_sourceString = m_SourceText.text;

				DynamicFontTextureBinding.FillSpriteForTextData(ref m_textSprite, m_SourceText.text, _FontName, lAlignment, m_SourceText.fontSize,lRct,mNumberOfLines,_Shadow,lTextColor,lShadowColor,_Bold,mIsAutoFitText);
				m_textSprite.name = _SpriteName;
				Image img = GetComponent<Image>();
				if(img != null)
				{
					img.sprite = m_textSprite;
					img.enabled = true;
				}

				_needsToUpdate = false;
			}
		}

		private static int SpritCount = 0;
		
		public void NeedsToUpdate()
		{
			// Also re-enables the component, so Update runs again even if it had been disabled.
			enabled = true;
			_needsToUpdate = true;
		}
		
		public void SetSourceText(Text inSrcTxt,int inNumLines = 1)
		{
			m_SourceText = inSrcTxt;

			mNumberOfLines = inNumLines;
		}

	}
}

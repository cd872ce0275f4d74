// Stand-in for the Unity engine: UnityEngine.UI.Text. The text and its settings are kept; a character is taken as half
// the font size wide to measure it. A text has the built-in font until another is set, as a text made in the editor has.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

		public Font font { get; set; } = Font.s_BuiltinArial;

		public int fontSize { get; set; } = 14;

		public FontStyle fontStyle { get; set; }

		public TextAnchor alignment { get; set; }

		public bool resizeTextForBestFit { get; set; }

		public int resizeTextMinSize { get; set; } = 10;

		public int resizeTextMaxSize { get; set; } = 40;

		public HorizontalWrapMode horizontalOverflow { get; set; }

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			return new TextGenerationSettings { font = font, fontSize = fontSize, lineSpacing = 1f, scaleFactor = 1f, generationExtents = extents };
		}

		public virtual float preferredWidth { get { return new TextGenerator().GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)); } }

		public virtual float preferredHeight
		{
			get
			{
				var extents = horizontalOverflow == HorizontalWrapMode.Wrap ? new Vector2(rectTransform.rect.width, 0f) : Vector2.zero;
				return new TextGenerator().GetPreferredHeight(m_Text, GetGenerationSettings(extents));
			}
		}
	}
}

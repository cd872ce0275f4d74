// Stand-in for the Unity engine: UnityEngine.UI.Image. The sprite and fill are kept; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		public enum OriginVertical { Bottom, Top }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		public bool preserveAspect { get; set; }

		public Type type { get; set; }

		public FillMethod fillMethod { get; set; }

		public int fillOrigin { get; set; }

		/// <summary>
		/// Takes the sprite's pixel rect as is; Unity also divides by pixelsPerUnit.
		/// </summary>
		public override void SetNativeSize()
		{
			if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}
}

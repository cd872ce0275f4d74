// Stand-in for the Unity engine: UnityEngine.UI.SpriteState, the sprites of a selectable's states.
namespace UnityEngine.UI
{
	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }

		public Sprite pressedSprite { get; set; }

		public Sprite disabledSprite { get; set; }
	}
}

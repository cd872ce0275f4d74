// Stand-in for the native plug-in DynamicFontTextureBinding, which renders a text with the device's fonts into the
// texture of a sprite. Nothing is drawn here: the sprite gets a clear texture of the text's frame (the sprite passed
// in is kept when its texture already has that size).
using System;
using UnityEngine;

public class DynamicFontTextureBinding
{
	public static void FillSpriteForTextData(ref Sprite sprite, string text, string fontName, TextAlignment alignment, int fontSize, Rect frame, int numberOfLines, bool shadow, Rect textColor, Rect shadowColor, bool bold, bool autoFit = false)
	{
		int width = Math.Max(1, Mathf.CeilToInt(frame.width));
		int height = Math.Max(1, Mathf.CeilToInt(frame.height));
		if (sprite != null && sprite.texture != null && sprite.texture.width == width && sprite.texture.height == height) return;
		Texture2D texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
		sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
	}
}

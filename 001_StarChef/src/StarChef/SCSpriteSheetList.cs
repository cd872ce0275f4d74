/*
 * Holds the parallel sprite, name and size lists that SCSpriteSheetController copies in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace StarChef
{
	public class SCSpriteSheetList : MonoBehaviour 
	{
		public List<Sprite> mTextureSprites = new List<Sprite>();
		public List<string> mTextureNames = new List<string>();
		public List<Vector2> mTextureSizes = new List<Vector2>();
	}
}

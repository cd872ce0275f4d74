/*
 * Interface with one method that takes a texture name string.
 */
using UnityEngine;

namespace StarChef
{
	public interface ItemInfoToolTipDelegate
	{
		void AddToLoadedTextureName(string inTexName);
	}
}
